/*
 * Binds one received-invoice document to its list row: it finds the row's text views by id name
 * and fills them from Datasource[position]. Any failure while filling the row is shown to the user
 * in an error message rather than thrown out of the list.
 */
using System;
using System.Collections.Generic;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using Android.Widget;
using Android.Views;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;

namespace SolmeVik.InvoiceMobile
{
	public class ReceivedInvoiceDocumentAdapter : BaseListRowAdapter<InvoiceDocumentListModel>
	{
		/// <summary>
		/// Names the row layout whose child views InitilizeControls looks up by their string ids.
		/// </summary>
		public override string LayoutName => "receivedinvoice_row";

		public ReceivedInvoiceDocumentAdapter(Android.Content.Context context, List<InvoiceDocumentListModel> listModels, Action dismiss = null) : base(context, listModels, dismiss)
		{
		}

		public override void InitilizeControls(int position, View convertView, ViewGroup parent)
		{
			try
			{
				// The base setup runs before any lookup, and a failure there is caught by the
				// handler below.
				base.InitilizeControls(position, convertView, parent);

				var llMain = convertView.FindViewById<LinearLayout>("llDocumentRow");

				var txtCustomer = convertView.FindViewById<SmartTextView>("txtCustomer");
				var txtDueDate = convertView.FindViewById<SmartTextView>("txtDueDate");
				var txtDocumentNumber = convertView.FindViewById<SmartTextView>("txtDocumentNumber");
				var txtBankName = convertView.FindViewById<SmartTextView>("txtBankName");
				var txtBankAccountNumber = convertView.FindViewById<SmartTextView>("txtBankAccountNumber");
				var txtAccountHolderName = convertView.FindViewById<SmartTextView>("txtAccountHolderName");
				var txtAmount = convertView.FindViewById<SmartTextView>("txtAmount");

				var item = Datasource[position];

				// Shows the registry number and the name joined by " - ".
				txtCustomer.Text = string.Format("{0} - {1}", item.CustomerRegistryNumber, item.CustomerName);
				// Zero-padded year/month/day, where "/" is replaced by the current culture's date
				// separator.
				txtDueDate.Text = string.Format("{0:yyyy/MM/dd}", item.DueDate);
				txtDocumentNumber.Text = item.DocumentNumber;
				txtBankName.Text = item.BankName;
				txtBankAccountNumber.Text = item.BankAccountNumber;
				txtAccountHolderName.Text = item.AccountHolderName;
				txtAmount.Text = Tools.AmountToText(item.TotalAmount);
			}
			catch (Exception ex)
			{
				// Catches any exception from the lookups or assignments, including a view id
				// missing from the layout. Fields filled before the failure stay on the row, and
				// the rest keep whatever the recycled view held.
				UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
			}
		}
	}
}
