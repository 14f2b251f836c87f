/*
 * Binds rows of overdue invoice documents: the customer as "id - name", due date, overflow date,
 * document number and formatted total amount. These rows have no buttons and no tap handling, and
 * the dismiss callback is optional with a null default. Exceptions during binding are caught and
 * shown through UserInterfaceUtils.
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
	public class InvoiceDocumentOverFlowAdapter : BaseListRowAdapter<InvoiceDocumentListModel>
	{
		public override string LayoutName => "invoicedocumentoverflow_row";

		/// <summary>
		/// dismiss defaults to null, so callers may leave it out; it is passed straight to the base
		/// adapter.
		/// </summary>
		public InvoiceDocumentOverFlowAdapter(Context context, List<InvoiceDocumentListModel> listModels, Action dismiss = null) : base(context, listModels, dismiss)
		{
		}

		public override void InitilizeControls(int position, View convertView, ViewGroup parent)
		{

			try
			{
				base.InitilizeControls(position, convertView, parent);

				LinearLayout bodyLayout = convertView.FindViewById<LinearLayout>("llDocumentRow");
				SmartTextView txtCustomer = convertView.FindViewById<SmartTextView>("txtCustomer");
				SmartTextView txtDueDate = convertView.FindViewById<SmartTextView>("txtDueDate");
				SmartTextView txtOverFlowDate = convertView.FindViewById<SmartTextView>("txtOverFlowDate");
				SmartTextView txtDocumentNumber = convertView.FindViewById<SmartTextView>("txtDocumentNumber");
			  SmartTextView txtAmount = convertView.FindViewById<SmartTextView>("txtAmount");


				var data = Datasource[position];
				txtCustomer.Text = $"{data.CustomerId} - {data.CustomerName}";
				txtDueDate.Text = $"{data.DueDate:yyyy/MM/dd}";
				txtDocumentNumber.Text = $"{data.DocumentNumber}";
				// OverFlowDate is formatted with its default ToString, unlike DueDate, which uses
				// an explicit yyyy/MM/dd format.
				txtOverFlowDate.Text = $"{data.OverFlowDate}";
				txtAmount.Text = $"{Tools.AmountToText( data.TotalAmount)}";
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(Context, ex);
			}
		}
	}
}
