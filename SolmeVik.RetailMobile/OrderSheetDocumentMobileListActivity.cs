/*
 * Lists order sheet documents filtered by a date range, warehouse and customer, loaded through
 * RetailMobileBusinessLogic when Search is pressed. A chosen document opens in
 * OrderSheetDocumentMobileActivity.
 */
using System;
using Android.App;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.RetailMobile.BusinessLogic;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Захиалгын баримтын жагсаалт")]
    public class OrderSheetDocumentMobileListActivity : BaseDocumentListActivity
    {
        SmartDateEdit deBeginDate, deEndDate;
        CodeEdit cdeWarehouse, cdeCustomer;

        public OrderSheetDocumentMobileListActivity()
        {
            LayoutName = "order_sheet_document_list";
            ActivityId = "OrderSheetDocumentMobileList";
        }

        /// <summary>
        /// The target screen is given as a string naming the namespace and class, together with the
        /// document's PkId and the copy flag.
        /// </summary>
        protected override void ShowDocumentActivity(IDocumentListModel documentListModel, bool isCopy)
        {
            ShowDocumentActivity("SolmeVik.RetailMobile;OrderSheetDocumentMobileActivity", documentListModel.DocumentPkId, isCopy);
        }

        public override void InitControls()
        {
            base.InitControls();

            var lineWarehouse = FindViewById<LinearLayout>(Resource.Id.lineWarehouse);
            var lineCustomer = FindViewById<LinearLayout>(Resource.Id.lineCustomer);
            var exCodeControl = FindViewById<ExpandableControl>(Resource.Id.exCodeControl);

            var btnSearch = FindViewById<SmartButton>(Resource.Id.btnSearch);
            deBeginDate = FindViewById<SmartDateEdit>(Resource.Id.deBeginDate);
            deEndDate = FindViewById<SmartDateEdit>(Resource.Id.deEndDate);
            cdeWarehouse = FindViewById<CodeEdit>(Resource.Id.cdeWarehouse);
            cdeCustomer = FindViewById<CodeEdit>(Resource.Id.cdeCustomer);

            // These use the same lookup ids as the document screen, so the filters offer the same
            // customers and warehouses.
            cdeWarehouse.SolmeVik.CodeEditId = "MobileWarehouse";
            cdeCustomer.SolmeVik.CodeEditId = "MobileCustomer";

            // The default range is the last seven days up to now.
            deBeginDate.EditValue = DateTime.Now.AddDays(-7);
            deEndDate.EditValue = DateTime.Now;

            // The customer row is detached from the warehouse row and placed inside the expandable
            // control instead.
            lineWarehouse.RemoveView(lineCustomer);
            lineCustomer.Visibility = Android.Views.ViewStates.Visible;

            btnSearch.Click += (s, e) =>
            {
                LoadData();
            };

            exCodeControl.SetContentLayout(lineCustomer);
        }

        protected override IDocumentBusinessLogic GetBusinessLogic()
        {
            return new DocumentBusinessLogic();
        }

        /// <summary>
        /// An async void override, so every exception is caught inside it. An unset warehouse or
        /// customer is sent as 0.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (var businessLogic = new RetailMobileBusinessLogic())
                {
                    GridControl.ItemsSource = await businessLogic.GetOrderSheetDocumentList(deBeginDate.DateTime, deEndDate.DateTime, cdeWarehouse.GetPkId() ?? 0
                        , cdeCustomer.GetPkId() ?? 0);
                }
                // Runs only after the awaited list has been assigned and the business logic
                // disposed.
                GridControl.View.Refresh();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // Closes the loading indicator after the await finishes, whether it succeeded or
                // failed.
                UserInterfaceUtils.CloseLoading();
            }
        }


        /// <summary>
        /// These columns are appended after the inherited document columns.
        /// </summary>
        protected override void InitGridColumns()
        {
            base.InitGridColumns();
            GridUtils.AddColumn(GridControl, "DocumentDesc", "Гүйлгээний утга");
            GridUtils.AddColumn(GridControl, "WarehouseName", "Байршил");
            GridUtils.AddColumn(GridControl, "TotalQty", "Тоо ширхэг");
        }
    }
}
