/*
 * Binds one invoice line per row for item selection. It fills the item, quantity, price and amount
 * text, keeps an edit panel hidden until the row body is tapped, and hands the quantity, discount
 * and delete controls to the base adapter under named actions. A static field shared by all
 * instances remembers the panel that is open, so tapping a row closes the one opened before it.
 * Any exception while binding is shown to the user through UserInterfaceUtils instead of
 * propagating.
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
using SolmeVik.InvoiceMobile.Entity;

namespace SolmeVik.InvoiceMobile
{
	public class ChooseItemAdapter : BaseListRowAdapter<IssuedInvoiceLine>
	{
		public override string LayoutName => "chooseitem_row";

		/// <summary>
		/// Static, so it is shared by every instance of this adapter; it holds the edit panel
		/// opened last so that only one row shows its controls at a time.
		/// </summary>
		private static LinearLayout OldllBtn;

		public ChooseItemAdapter(Context context, List<IssuedInvoiceLine> listModels, Action dismiss) : base(context, listModels, dismiss)
		{
		}

		public override void InitilizeControls(int position, View convertView, ViewGroup parent)
		{
			try
			{
				base.InitilizeControls(position, convertView, parent);
				LinearLayout bodyLayout = convertView.FindViewById<LinearLayout>("llDocumentRow");
				LinearLayout llEditLabel = convertView.FindViewById<LinearLayout>("llEditLabel");

				SmartTextView txtItem = convertView.FindViewById<SmartTextView>("txtItem");
				SmartTextView txtItemQty = convertView.FindViewById<SmartTextView>("txtItemQty");
				SmartTextView txtPrice = convertView.FindViewById<SmartTextView>("txtPrice");
				SmartTextView txtAmount = convertView.FindViewById<SmartTextView>("txtAmount");

				ImageButton btnQtyPlus = convertView.FindViewById<ImageButton>("ibQtyPlus");
				ImageButton btnQtyMinus = convertView.FindViewById<ImageButton>("ibQtyMinus");

				SmartButton btnDelete = convertView.FindViewById<SmartButton>("btDelete");
				SmartButton btnDiscount = convertView.FindViewById<SmartButton>("btDiscount");

				// Collapsed on every bind, so the panel only appears after the row is tapped.
				llEditLabel.Visibility = ViewStates.Gone;
				btnDelete.SetBackgroundTint("red");
				btnDiscount.SetBackgroundTint("blue");

				var data = Datasource[position];
				txtItem.Text = $"{data.ItemId} - {data.ItemName}";
				txtItemQty.Text = Tools.QtyToText(data.Qty);
				txtPrice.Text = $"Үнэ: {Tools.QtyToText(data.Price)}";
				txtAmount.Text = $"Дүн: {Tools.AmountToText(data.Amount)}";

				bodyLayout.Click += (sender, args) =>
				{

					try
					{
						// Hides the previously tapped row's panel before showing this one; tapping
						// the same row again leaves it visible. Any exception inside this handler
						// is ignored.
						if (OldllBtn != null)
						{
							OldllBtn.Visibility = ViewStates.Gone;
							OldllBtn = null;
						}

						OldllBtn = llEditLabel;
						llEditLabel.Visibility = ViewStates.Visible;
					}
					catch { }

				
				};
				AddClickListener(btnQtyMinus, "QtyMinus", position);
				AddClickListener(btnQtyPlus, "QtyPlus", position);
				// The quantity text view is registered under the "TextChanged" action name rather
				// than a button action.
				AddClickListener(txtItemQty, "TextChanged", position);
				AddClickListener(btnDiscount, "Discount", position);
				AddClickListener(btnDelete, "Delete", position);
				// Set last, so if any earlier step throws, the row keeps its previous background.
				convertView.SetBackgroundResource(Resource.Drawable.row_layout);
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(Context, ex);
			}
		}
	}
}
