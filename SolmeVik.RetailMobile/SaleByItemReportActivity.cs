/*
 * Shows sales per item, with code, name, quantity, base amount, discount and net amount. The
 * screen runs the same sequence as the sibling reports: InitControls sets up filters, layout and
 * grid, OnLoadActivity prefills the warehouse and loads once, and LoadData queries with the key
 * "Item" and binds the result. This screen shows six columns instead of three, and they are sized
 * to their content. Only the net Amount column is totalled in the summary row.
 */
using System;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using Android.App;
using Android.OS;
using Android.Widget;
using Syncfusion.SfDataGrid;
using Syncfusion.Data;
using Android.Graphics;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Борлуулалтын тайлан /бараагаар/")]
    public class SaleByItemReportActivity : BaseAppCompatActivity
    {
        private GridControl gridControl;
        private SmartDateEdit deBeginDate;
        private SmartDateEdit deEndDate;
        private CodeEdit cdeWarehouse;
        private CodeEdit cdeCustomer;
        private CodeEdit cdeBrand;
        private CodeEdit cdeItemGroup;
        private CodeEdit cdeItemCategory;
        private CodeEdit cdeItem;

        public SaleByItemReportActivity()
        {
            this.LayoutName = "sale_report";
            this.ActivityId = "SaleByItemReport";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                gridControl = (GridControl)FindViewById(Resource.Id.gridcontrol);
                gridControl.IsReport = true;

                var layout = (LinearLayout)FindViewById(Resource.Id.layout);
                var layoutBody = (LinearLayout)FindViewById(Resource.Id.layoutBody);
                var expandableControl = (ExpandableControl)FindViewById(Resource.Id.expandableControl);
                var btnLoad = (SmartButton)FindViewById(Resource.Id.btnLoad);
                deBeginDate = (SmartDateEdit)FindViewById(Resource.Id.deBeginDate);
                deEndDate = (SmartDateEdit)FindViewById(Resource.Id.deEndDate);
                cdeWarehouse = (CodeEdit)FindViewById(Resource.Id.cdeWarehouse);
                cdeCustomer = (CodeEdit)FindViewById(Resource.Id.cdeCustomer);
                cdeBrand = (CodeEdit)FindViewById(Resource.Id.cdeBrand);
                cdeItemCategory = (CodeEdit)FindViewById(Resource.Id.cdeItemCategory);
                cdeItemGroup = (CodeEdit)FindViewById(Resource.Id.cdeItemGroup);
                cdeItem = (CodeEdit)FindViewById(Resource.Id.cdeItem);

                cdeCustomer.SolmeVik.Criteria = "CustomerType = 'V'";

                // The date edits default to now minus seven days through now, keeping the time of
                // day. The first automatic load uses this range.
                deBeginDate.EditValue = DateTime.Now.AddDays(-7);
                deEndDate.EditValue = DateTime.Now;

                cdeWarehouse.SolmeVik.CodeEditId = "MobileWarehouse";
                cdeCustomer.SolmeVik.CodeEditId = "MobileCustomer";
                cdeBrand.SolmeVik.CodeEditId = "MobileBrand";
                cdeItemCategory.SolmeVik.CodeEditId = "MobileItemCategory";
                cdeItemGroup.SolmeVik.CodeEditId = "MobileItemGroup";
                cdeItem.SolmeVik.CodeEditId = "MobileItem";

                // The filter panel is removed from its original parent before SetContentLayout,
                // because an Android view cannot be added while it still has a parent.
                layout.RemoveView(layoutBody);
                layoutBody.Visibility = Android.Views.ViewStates.Visible;
                expandableControl.SetContentLayout(layoutBody);

                btnLoad.Click += delegate
                {
                    LoadData();
                };

                // SizeToCells sizes each of the six columns to its content instead of sharing the
                // width evenly. Each mapping name has to match a property of the returned rows.
                GridUtils.AddColumn(gridControl, "ItemId", "Барааны код", true, ColumnSizer.SizeToCells, GridFieldType.Text, 0);
                GridUtils.AddColumn(gridControl, "ItemName", "Бараа", true, ColumnSizer.SizeToCells, GridFieldType.Text, 0);
                GridUtils.AddColumn(gridControl, "Qty", "Тоо хэмжээ", true, ColumnSizer.SizeToCells, GridFieldType.Numeric, 0);
                // BaseAmount and DiscountAmount are shown per row but have no summary column, so
                // the total row adds up Amount alone.
                GridUtils.AddColumn(gridControl, "BaseAmount", "Нийт дүн", true, ColumnSizer.SizeToCells, GridFieldType.Numeric, 0);
                GridUtils.AddColumn(gridControl, "DiscountAmount", "Хөнгөлөлт", true, ColumnSizer.SizeToCells, GridFieldType.Numeric, 0);
                GridUtils.AddColumn(gridControl, "Amount", "Дүн", true, ColumnSizer.SizeToCells, GridFieldType.Numeric, 0);

                var gridTableSummaryRow = new GridTableSummaryRow();
                gridTableSummaryRow.Title = "Нийт дүн : {Amount}";
                gridTableSummaryRow.ShowSummaryInRow = true;
                // Named Amount so that the {Amount} placeholder in the title resolves to it. It
                // sums as double, so a sum of 1000 shows as 1,000 and 1234567.5 shows as
                // 1,234,567.5. SummaryMode is set explicitly here to DataReflectionMode.Value.
                gridTableSummaryRow.SummaryColumns.Add(new GridSummaryColumn
                {
                    Name = "Amount",
                    MappingName = "Amount",
                    Format = "{Sum:##,##0.##}",
                    SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
                    SummaryMode = DataReflectionMode.Value
                });

                gridControl.TableSummaryRows.Add(gridTableSummaryRow);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();

            // The warehouse lookup is filled only for a positive configured key. This runs before
            // LoadData, so the first query already includes it.
            if (GeneralConfiguration.RetailPkId > 0)
                cdeWarehouse.FillByPkId(GeneralConfiguration.RetailPkId);

            LoadData();
        }

        /// <summary>
        /// The loading indicator opens before the query and closes in finally. Exceptions are shown
        /// in place because async void gives callers no task to await.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new ReportBusinessLogic())
                {
                    // The key "Item" is the only argument that differs from the sibling report
                    // calls. The date and PkId filters are read from the controls at the moment of
                    // the call.
                    var rows = await businessLogic.GetSaleReport(deBeginDate.DateTime, deEndDate.DateTime, cdeWarehouse.PkId, cdeCustomer.PkId, cdeBrand.PkId, cdeItemCategory.PkId, cdeItemGroup.PkId, cdeItem.PkId, "Item");
                    gridControl.ItemsSource = rows;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
