/*
 * Shows a sales report grid filtered by a date range and by optional warehouse, customer, brand,
 * item category, item group and item pickers. The constructor selects the shared sale_report
 * layout. InitControls finds the views, sets filter defaults, moves the filter panel into an
 * expandable section and defines the columns, the per-day grouping and a total row. OnLoadActivity
 * may prefill the warehouse and then runs the first load, and the Load button reruns it. LoadData
 * sends every filter value to ReportBusinessLogic.GetSaleReport with report type "CashBill" and
 * binds the returned rows to the grid.
 */
using Android.App;
using AndroidX.AppCompat.App;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.Entity;
using Syncfusion.SfDataGrid;
using System;

using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.UI;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Кассын борлуулалтын тайлан")]
    public class CashBillReportActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// InitControls stores these views, and every LoadData call reads them again, so
        /// InitControls must have run before any load.
        /// </summary>
        private GridControl gridControl;
        private SmartDateEdit deBeginDate;
        private SmartDateEdit deEndDate;
        private CodeEdit cdeWarehouse;
        private CodeEdit cdeCustomer;
        private CodeEdit cdeBrand;
        private CodeEdit cdeItemGroup;
        private CodeEdit cdeItemCategory;
        private CodeEdit cdeItem;


        public CashBillReportActivity() : base()
        {
            // LayoutName selects the layout that holds the sale_report_* views looked up in
            // InitControls. The other report activities use the same layout with different
            // columns.
            LayoutName = "sale_report";
            ActivityId = "CashBillReport";
        }
        public override void InitControls()
        {
            try
            {
                // Base setup runs before the view lookups. If a view id is absent, FindViewById
                // returns null and the next member access throws. The catch below then reports it,
                // and the rest of the setup is skipped.
                base.InitControls();
                gridControl = FindViewById<GridControl>(Resource.Id.gridControl);
                gridControl.IsReport = true;

                LinearLayout linearTopFilter = FindViewById<LinearLayout>(Resource.Id.sale_report_linearTopFilter);
                LinearLayout linearFilter = FindViewById<LinearLayout>(Resource.Id.expandableLinearFilter);
                ExpandableControl filterControl = FindViewById<ExpandableControl>(Resource.Id.sale_report_filterExpandableLayout);
                SmartButton btnLoad = FindViewById<SmartButton>(Resource.Id.btnLoad);
                deBeginDate = FindViewById<SmartDateEdit>(Resource.Id.sale_report_deBeginDate);
                deEndDate = FindViewById<SmartDateEdit>(Resource.Id.sale_report_deEndDate);
                cdeWarehouse = FindViewById<CodeEdit>(Resource.Id.sale_report_cdeWarehouse);
                cdeCustomer = FindViewById<CodeEdit>(Resource.Id.sale_report_cdeCustomer);
                cdeBrand = FindViewById<CodeEdit>(Resource.Id.sale_report_cdeBrand);
                cdeItemCategory = FindViewById<CodeEdit>(Resource.Id.sale_report_cdeItemCategory);
                cdeItemGroup = FindViewById<CodeEdit>(Resource.Id.sale_report_cdeItemGroup);
                cdeItem = FindViewById<CodeEdit>(Resource.Id.sale_report_cdeItem);
                // Only the customer picker gets a criteria string, so it offers only records that
                // match it; the other pickers are unrestricted.
                cdeCustomer.SolmeVik.Criteria = "CustomerType = 'V'";
                // The default range is the last seven days, and the time of day is kept: opened at
                // 14:30, the begin value is 14:30 seven days earlier.
                deBeginDate.EditValue = DateTime.Now.AddDays(-7);
                deEndDate.EditValue = DateTime.Now;
                cdeWarehouse.SolmeVik.CodeEditId = "MobileWarehouse";
                cdeCustomer.SolmeVik.CodeEditId = "MobileCustomer";
                cdeBrand.SolmeVik.CodeEditId = "MobileBrand";
                cdeItemCategory.SolmeVik.CodeEditId = "MobileItemCategory";
                cdeItemGroup.SolmeVik.CodeEditId = "MobileItemGroup";
                cdeItem.SolmeVik.CodeEditId = "MobileItem";


                // The filter panel is detached from the top row before it is handed to the
                // expandable control, because an Android view can have only one parent at a time.
                // It is then made visible explicitly so it shows inside the expandable section.
                linearTopFilter.RemoveView(linearFilter);
                linearFilter.Visibility = ViewStates.Visible;
                filterControl.SetContentLayout(linearFilter);

                // Each click reloads with whatever the filters hold at that moment and creates a
                // new ReportBusinessLogic instance.
                btnLoad.Click += (a, e) => { LoadData(); };

                // Mapping names must match property names on the returned report rows, or those
                // columns stay empty. Columns appear in the order they are added.
                GridUtils.AddColumn(gridControl, "PaymentType", "Төлөв", true, ColumnSizer.Auto, GridFieldType.Text);
                GridUtils.AddColumn(gridControl, "SaleAmount", "Борлуулалт", true, ColumnSizer.Auto, GridFieldType.Decimal);
                GridUtils.AddColumn(gridControl, "RefundAmount", "Буцаалт", true, ColumnSizer.Auto, GridFieldType.Decimal);
                GridUtils.AddColumn(gridControl, "SaleCount", "Талоны тоо", true, ColumnSizer.Auto, GridFieldType.Decimal);
                // The date column is hidden and used only for grouping. GroupMode Display groups
                // by the formatted text, so rows from the same calendar day with different times
                // share one group.
                GridDateTimeColumn gridDateTimeColumn = new GridDateTimeColumn() { MappingName = "DocumentDate", HeaderText = "Огноо", GroupMode = Syncfusion.Data.DataReflectionMode.Display, Format = "yyyy-MM-dd", IsHidden = true };
                gridControl.Columns.Add(gridDateTimeColumn);
                gridControl.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "DocumentDate" });


                // ShowSummaryInRow shows the Title as one line, with {SaleAmount} replaced by the
                // summary column of that Name.
                GridTableSummaryRow summaryRow = new GridTableSummaryRow();
                summaryRow.Title = "Нийт дүн : {SaleAmount}";
                summaryRow.ShowSummaryInRow = true;
                // Sums SaleAmount as double over the raw values. With ##,##0.## a total of
                // 1234567.5 shows as 1,234,567.5, and 0 shows as 0.
                summaryRow.SummaryColumns.Add(new GridSummaryColumn()
                {
                    Name = "SaleAmount",
                    MappingName = "SaleAmount",
                    Format = "{Sum:##,##0.##}",
                    SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
                    SummaryMode = Syncfusion.Data.DataReflectionMode.Value
                });
                gridControl.TableSummaryRows.Add(summaryRow);
            }
            catch (Exception ex)
            {
                // Any setup failure is reported to the user instead of closing the activity, but
                // the controls set after the failing step stay unconfigured.
                UserInterfaceUtils.ShowError(this, ex);
            }
        }
        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            // The warehouse is filled only for a positive RetailPkId, and this happens before
            // LoadData so that the first query can read it through cdeWarehouse.PkId. Zero or a
            // negative value leaves the warehouse filter empty.
            if (GeneralConfiguration.RetailPkId > 0)
            {
                cdeWarehouse.FillByPkId(GeneralConfiguration.RetailPkId);
            }
            // Loads at once with the default seven-day range, without waiting for the Load button.
            LoadData();
        }
        protected async override void LoadData()
        {
            try
            {
                // The loading indicator is shown before the request, and the finally block always
                // closes it, after success or failure.
                UserInterfaceUtils.ShowLoading(this);
                using (ReportBusinessLogic businessLogic = new ReportBusinessLogic())
                {
                    // Passes every filter as a PkId together with the date range. The report type
                    // string selects the cash bill variant of the shared sale report call.
                    var models = await businessLogic.GetSaleReport(beginDate: deBeginDate.DateTime,
                        endDate: deEndDate.DateTime, warehousePkId: cdeWarehouse.PkId,
                        customerPkId: cdeCustomer.PkId, brandPkId: cdeBrand.PkId,
                        itemCategoryPkId: cdeItemCategory.PkId, itemGroupPkId: cdeItemGroup.PkId,
                        itemPkId: cdeItem.PkId, reportType: "CashBill");
                    // Assigning a new source replaces all rows; the date grouping and the total
                    // are computed for the new rows. If the call throws, this line is skipped and
                    // the earlier rows stay visible.
                    gridControl.ItemsSource = models;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
            finally
            {
                // Runs after an error too, so a failed request never leaves the loading indicator
                // open.
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
