/*
 * Binds rows of paid invoice documents: the customer as "id - name", the due date in yyyy/MM/dd
 * form, the document number, and the total quantity and total amount through the Tools formatting
 * helpers. No actions are attached to these rows. Any exception while binding is reported via
 * UserInterfaceUtils rather than rethrown.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;

namespace SolmeVik.InvoiceMobile
{
	public class InvoiceDocumentPaidAdapter : BaseListRowAdapter<InvoiceDocumentListModel>
	{
		public override string LayoutName => "invoicedocumentpaid_row";

		private static LinearLayout OldllBtn;


		/// <summary>
		/// The dismiss callback is optional and is forwarded unchanged to the base adapter.
		/// </summary>
		public InvoiceDocumentPaidAdapter(Context context, List<InvoiceDocumentListModel> listModels, Action dismiss = null) : base(context, listModels, dismiss)
		{
		}
		public override void InitilizeControls(int position, View convertView, ViewGroup parent)
		{
			try
			{
				base.InitilizeControls(position, convertView, parent);

				LinearLayout bodyLayout         = convertView.FindViewById<LinearLayout>("llDocumentRow");
				SmartTextView txtCustomer       = convertView.FindViewById<SmartTextView>("txtCustomer");
				SmartTextView txtDueDate        = convertView.FindViewById<SmartTextView>("txtDueDate");
				SmartTextView txtDocumentNumber = convertView.FindViewById<SmartTextView>("txtDocumentNumber");
				SmartTextView txtTotalQty       = convertView.FindViewById<SmartTextView>("txtQty");
				SmartTextView txtTotalAmount    = convertView.FindViewById<SmartTextView>("txtAmount");


				var data = Datasource[position];
				txtCustomer.Text = $"{data.CustomerId} - {data.CustomerName}";
				txtDueDate.Text = $"{data.DueDate:yyyy/MM/dd}";
				txtDocumentNumber.Text = $"{data.DocumentNumber}";
				// Quantity and amount use separate helpers, Tools.QtyToText and
				// Tools.AmountToText.
				txtTotalQty.Text = Tools.QtyToText(data.TotalQty);
				txtTotalAmount.Text = Tools.AmountToText(data.TotalAmount);

			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(Context, ex);
			}
		}
	}
}
