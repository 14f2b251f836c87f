/*
 * Lists invoice documents with the customer, due date, document number, total quantity and total
 * amount, and each row holds a hidden panel of Edit, Delete and Paid buttons. Tapping a row body
 * shows its panel and hides the one opened before it, which is tracked in a static field shared
 * across instances. The three buttons are handed to the base adapter with their action names and
 * the row position. Binding errors are shown via UserInterfaceUtils.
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
	public class InvoiceDocumentListAdapter : BaseListRowAdapter<InvoiceDocumentListModel>
	{
		private Context context;

		public override string LayoutName => "invoicedocument_row";

		/// <summary>
		/// Static, so the panel opened last is remembered across all instances of this adapter,
		/// keeping one panel visible at a time.
		/// </summary>
		private static LinearLayout OldllBtn;


		public InvoiceDocumentListAdapter(Context context, List<InvoiceDocumentListModel> listModels, Action dismiss) : base(context, listModels, dismiss)
		{
			this.context = context;
		}
		public override void InitilizeControls(int position, View convertView, ViewGroup parent)
		{
			try
			{
				base.InitilizeControls(position, convertView, parent);  

				LinearLayout bodyLayout      = convertView.FindViewById<LinearLayout>("llDocumentRow");
				SmartTextView txtCustomer         = convertView.FindViewById<SmartTextView>("txtCustomer");
				SmartTextView txtDueDate          = convertView.FindViewById<SmartTextView>("txtDueDate");
				SmartTextView txtDocumentNumber   = convertView.FindViewById<SmartTextView>("txtDocumentNumber");
				SmartTextView txtTotalQty          = convertView.FindViewById<SmartTextView>("txtItemQty");
				SmartTextView txtTotalAmount          = convertView.FindViewById<SmartTextView>("txtAmount");
				LinearLayout llBtn= convertView.FindViewById<LinearLayout>("llBtn");
				// Reset on every bind so the panel stays closed until the row is tapped.
				llBtn.Visibility = ViewStates.Gone;

				var data = Datasource[position];
				txtCustomer.Text      = $"{data.CustomerId} - {data.CustomerName}";
				// Formatted as a four-digit year, then month and day, separated by slashes.
				txtDueDate.Text        = $"{data.DueDate:yyyy/MM/dd}";
				txtDocumentNumber.Text = $"{data.DocumentNumber}";
        				txtTotalQty.Text =  Tools.QtyToText( data.TotalQty );
				txtTotalAmount.Text = Tools.AmountToText (data.TotalAmount);

				SmartButton btnEdit = convertView.FindViewById<SmartButton>("btnEdit");
				SmartButton btnDelete = convertView.FindViewById<SmartButton>("btnDelete");
				SmartButton btnPaid = convertView.FindViewById<SmartButton>("btnPaid");


				btnEdit.SetBackgroundTint("@color/blue");
				btnDelete.SetBackgroundTint("red");
				btnPaid.SetBackgroundTint("@color/brandColor");
				bodyLayout.Click += (sender, args) =>
				{

					try
					{
						// Closes the previous row's panel first; tapping the same row again keeps
						// it open. Any exception in this handler is ignored.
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
				// Each button is passed with its action name and this row's position, so the
				// action carries which row it came from.
				AddClickListener(btnEdit, "Edit", position);
				AddClickListener(btnDelete, "Delete", position);
				AddClickListener(btnPaid, "Paid", position);
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(Context, ex);
			}
		}
	}
}
