/*
 * Binds received-invoice documents to list rows, showing the customer, due date, document number,
 * bank details and total amount. Each row carries a hidden panel with Paid and Cancel buttons.
 * Tapping the row reveals its panel and hides the one opened before, which is remembered in a
 * static field shared by all instances. Both buttons are wired through the base adapter's
 * AddClickListener with an action name and the row position. Exceptions while binding are passed
 * to UserInterfaceUtils.ShowError.
 */
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using System;
using System.Collections.Generic;

namespace SolmeVik.InvoiceMobile
{
    public class ReceivedInvoiceDocumentListAdapter : BaseListRowAdapter<InvoiceDocumentListModel>
    {
        public override string LayoutName => "receivedinvoice_list_row";

        /// <summary>
        /// Holds the button panel currently shown. Because it is static, every adapter instance and
        /// every row share it, so only one panel stays open at a time.
        /// </summary>
        private static LinearLayout OldllBtn = null;

        public ReceivedInvoiceDocumentListAdapter(Android.Content.Context context, List<InvoiceDocumentListModel> listModels, Action dismiss)
            : base(context, listModels, dismiss)
        {

        }
        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);
                LinearLayout llDocumentRow = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llDocumentRow");
                SmartTextView txtCustomer = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtCustomer");
                SmartTextView txtDueDate = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtDueDate");
                SmartTextView txtDocumentNumber = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtDocumentNumber");
                SmartTextView txtBankName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBankName");
                SmartTextView txtBankAccountNumber = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtBankAccountNumber");
                SmartTextView txtAccountHolderName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtAccountHolderName");
                SmartTextView txtAmount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtAmount");

                LinearLayout llBtn = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llBtn");
                // Each bind starts with the buttons hidden, so a row shows them only after its own
                // tap.
                llBtn.Visibility = ViewStates.Gone;


                var item = Datasource[position];

                txtCustomer.Text = item.CustomerRegistryNumber + " - " + item.CustomerName;
                // The due date is written year first with slashes, in yyyy/MM/dd form.
                txtDueDate.Text = $"{item.DueDate:yyyy/MM/dd}";
                txtDocumentNumber.Text = item.DocumentNumber;

                txtBankName.Text = item.BankName;
                txtBankAccountNumber.Text = item.BankAccountNumber;
                txtAccountHolderName.Text = item.AccountHolderName;
                // The total amount is formatted by the AmountToText extension.
                txtAmount.Text = item.TotalAmount.AmountToText();

                SmartButton btnPaid = ResourcesUtils.FindViewById<SmartButton>(convertView, "btnPaid");
                SmartButton btnCancel = ResourcesUtils.FindViewById<SmartButton>(convertView, "btnCancel");
                btnPaid.SetBackgroundTint("@color/brandColor");
                btnCancel.SetBackgroundTint("red");

                llDocumentRow.Click += (sender, args) =>
                {
                    try
                    {
                        // Collapse the previously opened row before this one becomes the open row.
                        if (OldllBtn != null)
                        {
                            OldllBtn.Visibility = ViewStates.Gone;
                            OldllBtn = null;
                        }

                        OldllBtn = llBtn;
                        llBtn.Visibility = ViewStates.Visible;
                    }
                    catch { }
                };

                // Both buttons get the same row position and differ only by their action name.
                AddClickListener(btnPaid, "Paid", position);
                AddClickListener(btnCancel, "Cancel", position);
            }
            catch (Exception ex)
            {
                SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
