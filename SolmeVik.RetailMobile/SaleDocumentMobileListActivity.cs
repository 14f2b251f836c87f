/*
 * List screen for sale documents filtered by date range, cashier, warehouse, customer, brand, item
 * category and item group. InitControls finds the filter controls, links each CodeEdit to a lookup
 * id, sets the range to the last seven days, moves the filter panel into an expandable control and
 * hooks the search button to LoadData. LoadData sends the dates and selected PkIds to
 * RetailMobileBusinessLogic and binds the returned rows to the grid. InitGridColumns defines the
 * columns and a totals row for the payment amounts. Opening a row shows SaleDocumentMobileActivity
 * for that document.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.Entity.Business;
using System;
using System.Collections.Generic;

namespace SolmeVik.RetailMobile
{
    /// <summary>
    /// The Activity attribute registers the screen with Android and gives its title label.
    /// </summary>
    [Activity(Label = "Борлуулалтын баримтын жагсаалт")]
    public class SaleDocumentMobileListActivity : BaseDocumentListActivity
    {
        /// <summary>
        /// These are assigned in InitControls and read in LoadData, so LoadData depends on
        /// InitControls having run first.
        /// </summary>
        private SmartDateEdit deBeginDate;
        private SmartDateEdit deEndDate;
        private CodeEdit cdeCashier;
        private CodeEdit cdeWarehouse;
        private CodeEdit cdeCustomer;
        private CodeEdit cdeBrand;
        private CodeEdit cdeItemCategory;
        private CodeEdit cdeItemGroup;

        public SaleDocumentMobileListActivity()
        {
            LayoutName = "sale_document_list";
            ActivityId = "SaleDocumentMobileList";
        }

        /// <summary>
        /// Opens SaleDocumentMobileActivity for the row's DocumentPkId and passes the isCopy flag
        /// through unchanged.
        /// </summary>
        protected override void ShowDocumentActivity(IDocumentListModel documentListModel, bool isCopy)
        {
            ShowDocumentActivity("SolmeVik.RetailMobile;SaleDocumentMobileActivity", documentListModel.DocumentPkId, isCopy);
        }

        public override void InitControls()
        {
            // The base setup runs before any filter control of this layout is looked up.
            base.InitControls();

            // layout
            LinearLayout searchControlLayout = FindViewById<LinearLayout>(Resource.Id.searchControlLayout);
            LinearLayout searchControlDetailLayout = FindViewById<LinearLayout>(Resource.Id.searchControlDetailLayout);

            // control
            ExpandableControl searchControl = FindViewById<ExpandableControl>(Resource.Id.searchControl);
            SmartButton btnSearch = FindViewById<SmartButton>(Resource.Id.btnSearch);

            // search control
            deBeginDate = FindViewById<SmartDateEdit>(Resource.Id.deBeginDate);
            deEndDate = FindViewById<SmartDateEdit>(Resource.Id.deEndDate);
            cdeCashier = FindViewById<CodeEdit>(Resource.Id.cdeCashier);
            cdeWarehouse = FindViewById<CodeEdit>(Resource.Id.cdeWarehouse);
            cdeCustomer = FindViewById<CodeEdit>(Resource.Id.cdeCustomer);
            cdeBrand = FindViewById<CodeEdit>(Resource.Id.cdeBrand);
            cdeItemCategory = FindViewById<CodeEdit>(Resource.Id.cdeItemCategory);
            cdeItemGroup = FindViewById<CodeEdit>(Resource.Id.cdeItemGroup);

            // Each CodeEdit gets its lookup id through its SolmeVik property, which controls the
            // list it picks values from.
            cdeCashier.SolmeVik.CodeEditId = "MobileUser";
            cdeWarehouse.SolmeVik.CodeEditId = "MobileWarehouse";
            cdeCustomer.SolmeVik.CodeEditId = "MobileCustomer";
            cdeBrand.SolmeVik.CodeEditId = "MobileBrand";
            cdeItemCategory.SolmeVik.CodeEditId = "MobileItemCategory";
            cdeItemGroup.SolmeVik.CodeEditId = "MobileItemGroup";


            // Both dates keep the current time of day. If the screen opens at 10:30, the range
            // runs from 10:30 seven days ago to 10:30 now.
            deBeginDate.EditValue = DateTime.Now.AddDays(-7);
            deEndDate.EditValue = DateTime.Now;

            // An Android view can only have one parent, so the detail panel is detached before it
            // is handed to searchControl. It is then made visible so it shows once moved.
            searchControlLayout.RemoveView(searchControlDetailLayout);
            searchControlDetailLayout.Visibility = Android.Views.ViewStates.Visible;

            // Each tap reloads the grid with whatever filter values are currently entered.
            btnSearch.Click += (s, e) => LoadData();
            searchControl.SetContentLayout(searchControlDetailLayout);
        }

        protected override IDocumentBusinessLogic GetBusinessLogic()
        {
            return new DocumentBusinessLogic();
        }

        /// <summary>
        /// Shows a loading indicator, awaits the filtered list and binds it as the grid's
        /// ItemsSource. The finally block closes the indicator on both success and failure.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (RetailMobileBusinessLogic businessLogic = new RetailMobileBusinessLogic())
                {
                    List<SaleDocumentListModel> documentModels =  await businessLogic.GetSaleDocumentList(deBeginDate.DateTime, deEndDate.DateTime, cdeCashier.PkId, cdeWarehouse.PkId, cdeCustomer.PkId, cdeBrand.PkId, cdeItemCategory.PkId, cdeItemGroup.PkId);
                    GridControl.ItemsSource = documentModels;
                }
                // Refreshes the view after the new source is set, so rows and summaries are
                // redrawn.
                GridControl.View.Refresh();
                
            }
            catch(Exception ex)
            {
                // A failed load shows an error message instead of crashing the screen, and the
                // grid keeps its previous rows.
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally 
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Adds nine columns whose mapping names must match SaleDocumentListModel properties. The
        /// first five size automatically, while the four payment columns use ColumnSizer.None.
        /// </summary>
        protected override void InitGridColumns()
        {
            GridUtils.AddColumn(GridControl, "DocumentNumber", "Баримтын дугаар", true, Syncfusion.SfDataGrid.ColumnSizer.Auto, GridFieldType.TEXT, 0);
            GridUtils.AddColumn(GridControl, "DocumentDate", "Огноо", true, Syncfusion.SfDataGrid.ColumnSizer.Auto, GridFieldType.TEXT_COLUMN, 0);
            GridUtils.AddColumn(GridControl, "TotalItemQty", "Тоо ширхэг", true, Syncfusion.SfDataGrid.ColumnSizer.Auto, GridFieldType.NO_FORMAT_NUMBER, 0);
            GridUtils.AddColumn(GridControl, "TotalBaseAmount", "Нийт дүн", true, Syncfusion.SfDataGrid.ColumnSizer.Auto, GridFieldType.NUMBER, 0);
            GridUtils.AddColumn(GridControl, "TotalDiscountAmount", "Хөнгөлөлт", true, Syncfusion.SfDataGrid.ColumnSizer.Auto, GridFieldType.NUMBER, 0);
            GridUtils.AddColumn(GridControl, "CashAmount", "Бэлнээр", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.NUMBER, 0);
            GridUtils.AddColumn(GridControl, "BankAmount", "Банкаар", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.NUMBER, 0);
            GridUtils.AddColumn(GridControl, "LoanAmount", "Зээлээр", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.NUMBER, 0);
            GridUtils.AddColumn(GridControl, "TotalPayAmount", "Төлөх дүн", true, Syncfusion.SfDataGrid.ColumnSizer.None, GridFieldType.NUMBER, 0);

            // ShowSummaryInRow false puts each sum under its own column rather than in a single
            // line of title text.
            Syncfusion.SfDataGrid.GridTableSummaryRow summaryRow = new Syncfusion.SfDataGrid.GridTableSummaryRow
            {
                Title = "Нийт: ",
                ShowSummaryInRow = false
            };
            // Only the four payment columns get totals, not TotalBaseAmount or
            // TotalDiscountAmount. The format groups thousands and shows up to two decimals, for
            // example 1234567.5 shows as 1,234,567.5. Changes mode updates the sums when the data
            // changes.
            summaryRow.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn
            {
                Name = "CashAmount",
                MappingName = "CashAmount",
                Format = "{Sum:##,##0.##}",
                SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
                SummaryMode = Syncfusion.Data.DataReflectionMode.Changes
            });
            summaryRow.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn
            {
                Name = "BankAmount",
                MappingName = "BankAmount",
                Format = "{Sum:##,##0.##}",
                SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
                SummaryMode = Syncfusion.Data.DataReflectionMode.Changes
            });
            summaryRow.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn
            {
                Name = "LoanAmount",
                MappingName = "LoanAmount",
                Format = "{Sum:##,##0.##}",
                SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
                SummaryMode = Syncfusion.Data.DataReflectionMode.Changes
            });
            summaryRow.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn
            {
                Name = "TotalPayAmount",
                MappingName = "TotalPayAmount",
                Format = "{Sum:##,##0.##}",
                SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
                SummaryMode = Syncfusion.Data.DataReflectionMode.Changes
            });

            GridControl.TableSummaryRows.Add(summaryRow);
        }
    }
}
