/*
 * Fills overdue invoice rows from IssuedInvoiceView with the customer, amount, overdue days and
 * payment date, each written as an interpolated string. The constructor only forwards its
 * arguments to the base adapter. Exceptions during binding are caught and displayed via
 * UserInterfaceUtils.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.Entity;

namespace SolmeVik.InvoiceMobile
{
	public class OverFlowInvoiceListAdapter : BaseListRowAdapter<IssuedInvoiceView>
	{
		public override string LayoutName => "overflowinvoice_row";

		public OverFlowInvoiceListAdapter(Context context, List<IssuedInvoiceView> listModels, Action dismiss) : base(
			context, listModels, dismiss)
		{

		}

		 public override void InitilizeControls(int position, View convertView, ViewGroup parent)
			{
				try
				{
						base.InitilizeControls(position, convertView, parent);  

						SmartTextView txtCustomer     = convertView.FindViewById<SmartTextView>("txtCustomer");
						SmartTextView txtAmount 			= convertView.FindViewById<SmartTextView>("txtAmount");
						SmartTextView txtOverFlowDay  = convertView.FindViewById<SmartTextView>("txtOverFlowDay");
						SmartTextView txtPaymentDate  = convertView.FindViewById<SmartTextView>("txtPaymentDate");

						// Every value passes through string interpolation, so a null property
						// shows as empty text rather than throwing.
						var data = Datasource[position];
						txtCustomer.Text      = $"{data.Customer} - {data.Customer}";
						txtAmount.Text 				= $"{data.Amount} - {data.Amount}";
						txtOverFlowDay.Text 	= $"{data.OverFlowDay} - {data.OverFlowDay}";
						txtPaymentDate.Text 	= $"{data.PaymentDate} - {data.PaymentDate}";

				}
				catch (Exception ex)
				{
					UserInterfaceUtils.ShowError(Context, ex);
				}
			}
	}
}
