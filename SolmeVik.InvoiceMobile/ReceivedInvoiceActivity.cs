using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;

using SolmeVik.Droid.UI;
using SolmeVik.Droid.Controls;

using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;

namespace SolmeVik.InvoiceMobile
{
    /// <summary>
    /// Track:  ReceivedInvoice
    /// Зорилго: Ирсэн шинэ нэхэмжлэлийн жагсаалт, төлөх, татгалзах
    /// </summary>
    [Activity(Label = "Ирсэн нэхэмжлэл")]
    public class ReceivedInvoiceActivity : DocumentListActivity
    {
        /// <summary>
        /// These fields are found in InitControls from the shared receivedinvoice_list layout.
        /// </summary>
        private CodeEdit cdeCustomer;
        private SmartTextView txtTotalQty;
        private SmartTextView txtTotalAmount;
        private SmartButton btnFilter;

        //Class Constructor
        public ReceivedInvoiceActivity()
        {
            // This uses the same layout and ActivityId as the other received-invoice lists. The
            // difference is the list call and the adapter type used in LoadData.
            LayoutName = "receivedinvoice_list";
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

                cdeCustomer.SolmeVik.CodeEditId = "CustomerIM";
                // Restricts the customer picker to the current organization. For example, PkId 12
                // gives "OrganizationPkId = 12".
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
                UserInterfaceUtils.ShowLoading(this);
                using (InvoiceMobileBusinessLogic businessLogic = new InvoiceMobileBusinessLogic())
                {
                    // New received invoices are fetched for the dteFilterDate range and the
                    // selected customer.
                    List<InvoiceDocumentListModel> result = await businessLogic.GetReceivedInvoiceDocumentList(dteFilterDate.BeginDate, dteFilterDate.EndDate, cdeCustomer.PkId);
                    if (result == null)
                    {
                        // Returning here leaves the previous rows and totals visible. The finally
                        // block still closes the loading indicator.
                        return;
                    }

                    // This screen uses ReceivedInvoiceDocumentListAdapter instead of the
                    // ReceivedInvoiceDocumentAdapter used by the other received lists.
                    var receivedinvoiceAdapter = new ReceivedInvoiceDocumentListAdapter(this, result, null);

                    lvDocument.Adapter = receivedinvoiceAdapter;

                    receivedinvoiceAdapter.NotifyDataSetChanged();
                    receivedinvoiceAdapter.NotifyDataSetInvalidated();

                    receivedinvoiceAdapter.SetActionButtonListener(this);

                    // Sum over an empty list gives zero, so the totals show zero when nothing
                    // matches.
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
