/*
 * Lists the received invoices that were cancelled, filtered by the base date range and an optional
 * customer. InitControls finds the customer picker, the total labels and the filter button, and
 * limits the picker to customers of the current organization. LoadData fetches the list, binds it
 * to lvDocument through a new ReceivedInvoiceDocumentAdapter, and shows the summed quantity and
 * amount. Opening an entry uses MainInvoice.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Widget;
using Android.Content.PM;
using Android.OS;
using Android.Content;
using Android.Views;

using SolmeVik.Droid.UI;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;

using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;

using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.FENVOTRO.Entity;

using SolmeVik.Droid.UI.Adapters;


namespace SolmeVik.InvoiceMobile
{
    /// <summary>
    /// Track:  ReceivedInvoice
    /// Зорилго: Татгалзсан нэхэмжлэлийн жагсаалт
    /// </summary>
    [Activity(Label = "Татгалзсан нэхэмжлэл")]
    public class ReceivedInvCancelledActivity : DocumentListActivity
    {
        /// <summary>
        /// These controls are set in InitControls and read by LoadData, so InitControls must run
        /// before any load.
        /// </summary>
        private Droid.UI.CodeEdit cdeCustomer;
        private SmartTextView txtTotalQty;
        private SmartTextView txtTotalAmount;
        private SmartButton btnFilter;

        //Class Constructor
        public ReceivedInvCancelledActivity()
        {
            LayoutName = "receivedinvoice_list";
            // This screen shares its layout and activity id with the other received-invoice lists
            // and differs only in the list it fetches.
            ActivityId = "ReceivedInvoiceList";
            this.EntryActivityType = typeof(MainInvoice);
        }

        //Build UI Activity
        public override void InitControls()
        {
            try
            {
                base.InitControls();
                cdeCustomer = FindViewById<CodeEdit>(SolmeVik.InvoiceMobile.Resource.Id.cdeCustomer);

                txtTotalQty = FindViewById<SmartTextView>(SolmeVik.InvoiceMobile.Resource.Id.txtTotalQty);
                txtTotalAmount = FindViewById<SmartTextView>(SolmeVik.InvoiceMobile.Resource.Id.txtTotalAmount);
                btnFilter = FindViewById<SmartButton>(SolmeVik.InvoiceMobile.Resource.Id.btnFilter);
                btnFilter.SetBackgroundTint("@color/brandColor");

                // The picker looks up customers under the "CustomerIM" id, limited to the current
                // organization's key.
                cdeCustomer.SolmeVik.CodeEditId = "CustomerIM";
                cdeCustomer.SolmeVik.Criteria = string.Format("OrganizationPkId = {0}", InvoiceUtils.CurrentOrganization.PkId);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        //Loading data to AvtivityControls
        protected async override void LoadData()
        {
            try
            {
                // The loading indicator is closed in finally, including on the early return when
                // the result is null.
                UserInterfaceUtils.ShowLoading(this);
                using (InvoiceMobileBusinessLogic businessLogic = new InvoiceMobileBusinessLogic())
                {
                    // The query uses the begin and end dates of the base dteFilterDate control and
                    // the selected customer's key.
                    List<InvoiceDocumentListModel> listReceivedInvoice = await businessLogic.GetReceivedInvoiceCancelledList(dteFilterDate.BeginDate, dteFilterDate.EndDate, cdeCustomer.PkId);
                    var result = listReceivedInvoice;
                    // A null result leaves the previous adapter and totals on screen unchanged.
                    if (result == null)
                    {
                        return;
                    }

                    #region Reload ListView
                    // A new adapter replaces the old one on every load, rather than updating it in
                    // place.
                    var receivedinvoiceAdapter = new ReceivedInvoiceDocumentAdapter(this, result);

                    lvDocument.Adapter = receivedinvoiceAdapter;

                    receivedinvoiceAdapter.NotifyDataSetChanged();
                    receivedinvoiceAdapter.NotifyDataSetInvalidated();

                    // This activity receives the row action buttons, such as the delete action
                    // handled by the base list activity.
                    receivedinvoiceAdapter.SetActionButtonListener(this);

                    #endregion


                    // Both totals are summed over every row in the list. For example, rows with
                    // quantities 2 and 3 show QtyToText(5). An empty list shows zero totals.
                    txtTotalQty.Text = string.Format("{0}", Tools.QtyToText(result.Sum(a => a.TotalQty)));
                    txtTotalAmount.Text = string.Format("{0}", Tools.AmountToText(result.Sum(a => a.TotalAmount)));
                }
            }
            catch (System.Exception ex)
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
