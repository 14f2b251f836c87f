/*
 * Shows the details of one invoice. InitControls binds the text fields, and OnLoadActivity then
 * triggers LoadData. LoadData reads the document key passed in the intent under DocumentPkId,
 * fetches the detail rows through InvoiceMobileBusinessLogic, and copies the first row's number,
 * customer, bank, employee, item and dates into the fields. The loading indicator stays up for the
 * whole fetch and is closed in finally.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using System;

namespace SolmeVik.InvoiceMobile
{
    [Activity(Label = "Нэхэмжлэх /дэлгэрэнгүй/", ScreenOrientation = ScreenOrientation.Portrait)]
    public class InvoiceDetailActivity : BaseAppCompatActivity
    {
        private SmartEditText txtDocumentNumber;
        private SmartEditText txtCustomerName;
        private SmartEditText txtBankName;
        private SmartEditText txtEmployeeName;
        private SmartEditText txtItemName;
        private SmartEditText txtItemQty;
        private SmartEditText dteDueDate;
        private SmartEditText dteDocumentDate;

        public InvoiceDetailActivity()
        {
            LayoutName = "invoicedetail";
            ActivityId = "InvoiceDetail";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                txtDocumentNumber = FindViewById<SmartEditText>(Resource.Id.txtDocumentNumber);
                txtCustomerName = FindViewById<SmartEditText>(Resource.Id.txtCustomerName);
                txtBankName = FindViewById<SmartEditText>(Resource.Id.txtBankName);
                txtEmployeeName = FindViewById<SmartEditText>(Resource.Id.txtEmployeeName);
                txtItemName = FindViewById<SmartEditText>(Resource.Id.txtItemName);
                txtItemQty = FindViewById<SmartEditText>(Resource.Id.txtItemQty);
                dteDueDate = FindViewById<SmartEditText>(Resource.Id.dte_dueDate);
                dteDocumentDate = FindViewById<SmartEditText>(Resource.Id.dte_documentDate);
                
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            // Runs after InitControls, so the fields already exist when LoadData fills them.
            LoadData();
        }

        /// <summary>
        /// An async void override that callers cannot await, so every error is caught and shown
        /// here.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (InvoiceMobileBusinessLogic businessLogic = new InvoiceMobileBusinessLogic())
                {
                    // The starting activity must supply the key under DocumentPkId.
                    var documnetPkId = Intent.GetObject<long>("DocumentPkId");
                    var data = await businessLogic.GetInvoiceDetail(documnetPkId);
                    // Only the first returned row is used. A null or empty result leaves every
                    // field blank and shows no message.
                    if (data != null && data.Count > 0)
                    {
                        var model = data[0];

                        txtDocumentNumber.Text = model.DocumentNumber;
                        txtCustomerName.Text = model.CustomerName;
                        txtBankName.Text = model.BankName;
                        txtEmployeeName.Text = model.EmployeeName;
                        txtItemName.Text = model.ItemName;
                        // Both dates use the year/month/day pattern; in a .NET custom format the
                        // slash is replaced by the current culture's date separator.
                        dteDueDate.Text = $"{model.DueDate:yyyy/MM/dd}";
                        dteDocumentDate.Text = $"{model.DocumentDate:yyyy/MM/dd}";
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ShowError(this);
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
