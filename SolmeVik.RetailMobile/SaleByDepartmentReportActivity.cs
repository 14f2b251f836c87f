/*
 * Shows a sales report grouped by department in a grid, narrowed by a date range and a set of
 * code-edit pickers. InitControls finds the views and sets their defaults: the last seven days, a
 * customer criteria and the lookup ids. It moves the filter panel into an expandable section and
 * adds department, quantity and amount columns plus a summed Amount row. OnLoadActivity may
 * pre-fill the warehouse and loads once, and the filter button reloads. LoadData passes the picker
 * PkIds and the grouping key "Department" to ReportBusinessLogic.GetSaleReport and binds the
 * result to the grid.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using Java.Lang;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;
using Syncfusion.Data;
using Syncfusion.SfDataGrid;
using Debug = System.Diagnostics.Debug;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Борлуулалтын тайлан /тасгаар/")]
    public class SaleByDepartmentReportActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Report grid; each finished LoadData replaces its ItemsSource.
        /// </summary>
        private GridControl gridControl;

        /// <summary>
        /// Report period bounds, read through their DateTime property in LoadData.
        /// </summary>
        private SmartDateEdit deBeginDate;
        private SmartDateEdit deEndDate;

        /// <summary>
        /// Filter pickers; the report call takes their PkIds as warehouse, customer, brand,
        /// category, group, item.
        /// </summary>
        private CodeEdit cdeWarehouse;
        private CodeEdit cdeCustomer;
        private CodeEdit cdeBrand;
        private CodeEdit cdeItemGroup;
        private CodeEdit cdeItemCategory;
        private CodeEdit cdeItem;
        
        public SaleByDepartmentReportActivity()
        {
            LayoutName = "sale_report";
            ActivityId = "SaleByDepartmentReport";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                gridControl = FindViewById<GridControl>(Resource.Id.gridControl);
                gridControl.IsReport = true;

                LinearLayout content = FindViewById<LinearLayout>(Resource.Id.content);
                LinearLayout layoutContent = FindViewById<LinearLayout>(Resource.Id.layoutContent);
                ExpandableControl expandableControl = FindViewById<ExpandableControl>(Resource.Id.expandableContent);
                SmartButton smartButton = FindViewById<SmartButton>(Resource.Id.btnFilter);

                deBeginDate = FindViewById<SmartDateEdit>(Resource.Id.deBeginDate);
                deEndDate = FindViewById<SmartDateEdit>(Resource.Id.deEndDate);

                cdeWarehouse = FindViewById<CodeEdit>(Resource.Id.cdeWarehouse);
                cdeCustomer = FindViewById<CodeEdit>(Resource.Id.cdeCustomer);
                cdeBrand = FindViewById<CodeEdit>(Resource.Id.cdeBrand);
                cdeItemCategory = FindViewById<CodeEdit>(Resource.Id.cdeItemCategory);
                cdeItemGroup = FindViewById<CodeEdit>(Resource.Id.cdeItemGroup);
                cdeItem = FindViewById<CodeEdit>(Resource.Id.cdeItem);
                // Restricts the customer lookup to rows matching CustomerType = 'V'.
                cdeCustomer.SolmeVik.Criteria = "CustomerType = 'V'";

                // Default period runs from this moment seven days ago up to now, time of day
                // included.
                deBeginDate.EditValue = DateTime.Now.AddDays(-7);
                deEndDate.EditValue = DateTime.Now;

                cdeWarehouse.SolmeVik.CodeEditId = "MobileWarehouse";
                cdeCustomer.SolmeVik.CodeEditId = "MobileCustomer";
                cdeBrand.SolmeVik.CodeEditId = "MobileBrand";
                cdeItemCategory.SolmeVik.CodeEditId = "MobileItemCategory";
                cdeItemGroup.SolmeVik.CodeEditId = "MobileItemGroup";
                // Unlike the brand report, the item picker is left visible here.
                cdeItem.SolmeVik.CodeEditId = "MobileItem";

                // The panel must leave its current parent before the expandable control can host
                // it, as an Android view allows only one parent.
                content.RemoveView(layoutContent);
                layoutContent.Visibility = ViewStates.Visible;
                expandableControl.SetContentLayout(layoutContent);

                // Each tap reloads with the filter values set at that moment.
                smartButton.Click += delegate
                {
                    LoadData();
                };

                // Mapping names must match properties of the returned rows: DepartmentId,
                // DepartmentName, Qty and Amount.
                GridUtils.AddColumn(gridControl, "DepartmentId", "Тасгийн код", true, ColumnSizer.SizeToHeader, GridFieldType.StringField);
                GridUtils.AddColumn(gridControl, "DepartmentName", "Тасгийн нэр", true, ColumnSizer.SizeToHeader, GridFieldType.StringField);
                GridUtils.AddColumn(gridControl, "Qty", "Тоо хэмжээ", true, ColumnSizer.SizeToHeader, GridFieldType.NumericField);
                GridUtils.AddColumn(gridControl, "Amount", "Дүн", true, ColumnSizer.SizeToHeader, GridFieldType.NumericField);

                // Title placeholder {Amount} is replaced by the Amount column's sum formatted
                // "##,##0.##", so 98765.4 shows as "98,765.4".
                GridTableSummaryRow _tableSummaryRow = new GridTableSummaryRow();
                _tableSummaryRow.Title = "Нийт дүн : {Amount}";
                _tableSummaryRow.ShowSummaryInRow = true;
                _tableSummaryRow.SummaryColumns.Add(new GridSummaryColumn()
                {
                    Name = "Amount",
                    MappingName = "Amount",
                    Format = "{Sum:##,##0.##}",
                    SummaryType = SummaryType.DoubleAggregate,
                    SummaryMode = DataReflectionMode.Deferred
                });
                gridControl.TableSummaryRows.Add(_tableSummaryRow);
            }
            catch (System.Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();

            // Only a positive configured retail id pre-fills the warehouse picker.
            if (GeneralConfiguration.RetailPkId > 0)
            {
                cdeWarehouse.FillByPkId(GeneralConfiguration.RetailPkId);
            }

            // Initial load with the default seven-day range.
            LoadData();
        }

        /// <summary>
        /// This LoadData has no in-progress check, so each call shows the loading indicator and
        /// sends its own request.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (ReportBusinessLogic businessLogic = new ReportBusinessLogic())
                {
                    // "Department" selects the grouping of the returned rows.
                    var data = await businessLogic.GetSaleReport(deBeginDate.DateTime, deEndDate.DateTime,
                        cdeWarehouse.PkId, cdeCustomer.PkId, cdeBrand.PkId, cdeItemCategory.PkId, cdeItemGroup.PkId, cdeItem.PkId, "Department");

                    gridControl.ItemsSource = data;
                }
            }
            catch (System.Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                // Closes the loading indicator whether the request succeeded or failed.
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
