/*
 * Shows a sales report broken down by time of day, with the amount sold and the number of sales
 * per time slot, over a date range and optional filters on warehouse, customer, brand, item
 * category, item group and item. InitControls wires the filter editors and grid, sets defaults,
 * moves the filter panel into an expandable control, defines three columns and a total row for
 * Amount, and links refresh to LoadData. OnLoadActivity can preset the warehouse and runs the
 * first load. LoadData fetches from ReportBusinessLogic using the current filters and binds the
 * result.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.RetailMobile.Entity;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.BusinessLogic;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Цаг тутмын борлуулалтын тайлан")]
    public class SaleByTimeReportActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Assigned in InitControls. OnLoadActivity and LoadData dereference these, so InitControls
        /// must have set them first.
        /// </summary>
        private SolmeVik.Droid.Controls.Inherited.GridControl gridControl;
        private SmartDateEdit deBeginDate, deEndDate;
        private CodeEdit cdeWarehouse, cdeCustomer, cdeBrand, cdeItemGroup, cdeItemCategory, cdeItem;

        public SaleByTimeReportActivity()
        {
            // Set in the constructor so these values are ready before the lifecycle methods run.
            LayoutName = "sale_report";
            ActivityId = "SaleByTimeReport";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();
                gridControl = FindViewById<SolmeVik.Droid.Controls.Inherited.GridControl>(Resource.Id.gridControl);
                gridControl.IsReport = true;

                LinearLayout layout1 = FindViewById<LinearLayout>(Resource.Id.layout1);
                LinearLayout layout2 = FindViewById<LinearLayout>(Resource.Id.layout2);
                ExpandableControl expandableControl = FindViewById<ExpandableControl>(Resource.Id.expandableControl);
                SmartButton btnRefresh = FindViewById<SmartButton>(Resource.Id.btnRefresh);

                deBeginDate = FindViewById<SmartDateEdit>(Resource.Id.deBeginDate);
                deEndDate = FindViewById<SmartDateEdit>(Resource.Id.deEndDate);
                cdeWarehouse = FindViewById<CodeEdit>(Resource.Id.codeWarehouse);
                cdeCustomer = FindViewById<CodeEdit>(Resource.Id.codeCustomer);
                cdeBrand = FindViewById<CodeEdit>(Resource.Id.codeBrand);
                cdeItemCategory = FindViewById<CodeEdit>(Resource.Id.codeItemCategory);
                cdeItemGroup = FindViewById<CodeEdit>(Resource.Id.codeItemGroup);
                cdeItem = FindViewById<CodeEdit>(Resource.Id.codeItem);

                // The customer lookup lists only records that match this filter expression.
                cdeCustomer.SolmeVik.Criteria = "CustomerType = 'V'";

                // The default range runs from seven days before now to now, keeping the current
                // time of day on both ends.
                deBeginDate.EditValue = DateTime.Now.AddDays(-7);
                deEndDate.EditValue = DateTime.Now;
                cdeWarehouse.SolmeVik.CodeEditId = "MobileWarehouse";
                cdeCustomer.SolmeVik.CodeEditId = "MobileCustomer";
                cdeBrand.SolmeVik.CodeEditId = "MobileBrand";
                cdeItemCategory.SolmeVik.CodeEditId = "MobileItemCategory";
                cdeItemGroup.SolmeVik.CodeEditId = "MobileItemGroup";
                cdeItem.SolmeVik.CodeEditId = "MobileItem";

                // A view that already has a parent cannot be added to another on Android, so
                // layout2 is removed from layout1 before the expandable control takes it over.
                layout1.RemoveView(layout2);
                layout2.Visibility = ViewStates.Visible;
                expandableControl.SetContentLayout(layout2);

                // Reloads with the filter values present when the button is tapped.
                btnRefresh.Click += (a, e) =>
                {
                    LoadData();
                };

                // SaleTime, Amount and SaleCount must match property names on the returned rows.
                // SaleTime is shown as text, and both numeric columns use money formatting.
                gridControl.AddColumn("SaleTime", "Цаг", true, Syncfusion.SfDataGrid.ColumnSizer.Star, SolmeVik.Droid.Controls.GridFieldType.Text);
                gridControl.AddColumn("Amount", "Борлуулалт", true, Syncfusion.SfDataGrid.ColumnSizer.Star, SolmeVik.Droid.Controls.GridFieldType.Money);
                gridControl.AddColumn("SaleCount", "Талоны тоо", true, Syncfusion.SfDataGrid.ColumnSizer.Star, SolmeVik.Droid.Controls.GridFieldType.Money);

                // The {Amount} token in the title shows the value of the summary column named
                // "Amount". SaleCount gets no total.
                Syncfusion.SfDataGrid.GridTableSummaryRow tableSummaryRow1 = new Syncfusion.SfDataGrid.GridTableSummaryRow
                {
                    Title = "Нийт дүн : {Amount}",
                    ShowSummaryInRow = true,
                };

                // Sums Amount across the rows as doubles and shows the result in "##,##0.##", so
                // 15000.5 appears as "15,000.5".
                tableSummaryRow1.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn
                {
                    Name = "Amount",
                    MappingName = "Amount",
                    Format = "{Sum:##,##0.##}",
                    SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
                    SummaryMode = Syncfusion.Data.DataReflectionMode.Value
                });

                gridControl.TableSummaryRows.Add(tableSummaryRow1);
            }
            catch (Exception ex)
            {
                // A failure in setup is reported in a dialog, and any setup after the failing step
                // is skipped.
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            // A positive configured retail id preselects the warehouse before the first fetch.
            // Zero or below leaves it empty.
            if (GeneralConfiguration.RetailPkId > 0)
            {
                cdeWarehouse.FillByPkId(GeneralConfiguration.RetailPkId);
            }

            LoadData();
        }

        /// <summary>
        /// async void so the click handler and OnLoadActivity can call it. All exceptions are
        /// handled inside because none could propagate to a caller.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // The business logic object is disposed after the awaited result has been assigned
                // to the grid.
                using (ReportBusinessLogic businessLogic = new ReportBusinessLogic())
                {
                    // Sends every filter value. The final argument "SaleTime" matches the first
                    // grid column.
                    var source = await businessLogic.GetSaleReport(deBeginDate.DateTime, deEndDate.DateTime, cdeWarehouse.PkId, cdeCustomer.PkId, cdeBrand.PkId, cdeItemCategory.PkId, cdeItemGroup.PkId, cdeItem.PkId, "SaleTime");
                    // The new list replaces the previous rows, and the total row is recalculated
                    // over it.
                    gridControl.ItemsSource = source;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                // In finally, so the loading indicator closes after both a successful load and an
                // error.
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
