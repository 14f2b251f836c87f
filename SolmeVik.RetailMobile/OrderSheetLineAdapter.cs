/*
 * Builds editable rows for order sheet lines, each with the item label, received and remaining
 * quantities, a quantity box and minus and plus buttons. Only the quantity box writes back to the
 * model. Its AfterTextChanged handler parses the text into Qty, marks a line that has no status as
 * modified and notifies the listener with false. The buttons only rewrite that text, so their
 * changes go through the same handler. The receipt image notifies the listener with true for the
 * same position.
 */
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;
using System;
using System.Collections.Generic;

namespace SolmeVik.RetailMobile
{
    public class OrderSheetLineAdapter : BaseListRowAdapter<BaseOrderSheetLine>
    {
        /// <summary>
        /// Optional receiver of row notifications; it is null until SetRefreshButtonListener is
        /// called, and every call on it is null-conditional.
        /// </summary>
        private Entity.Interfaces.IRefreshButtonListener refreshButtonListener;
        public override string LayoutName => "ordersheetline_row";

        public OrderSheetLineAdapter(Context context,
                           List<BaseOrderSheetLine> list,
                           Action dismiss) : base(context, list, dismiss)
        {

        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                base.InitilizeControls(position, convertView, parent);

                var model = Datasource[position];
                convertView.FindViewById<TextView>(Resource.Id.txtItem).Text = $"{model.ItemId}-{model.ItemName}";

                var btnMinus = convertView.FindViewById<ImageButton>(Resource.Id.btnMinus);
                var btnPlus = convertView.FindViewById<ImageButton>(Resource.Id.btnPlus);
                // Enabled again on each bind; it is turned off when the quantity reaches 0.
                btnMinus.Enabled = true;
                var imgReceipt = convertView.FindViewById<ImageView>(Resource.Id.imgReceipt);
                var etQty = convertView.FindViewById<EditText>(Resource.Id.etQty);
                var txtReceiptQty = convertView.FindViewById<SmartTextView>(Resource.Id.txtReceiptQty);
                txtReceiptQty.Text = $"Авсан тоо: {model.ReceiptQty.ToCurrencyString(2)}";
                var txtEndQty = convertView.FindViewById<SmartTextView>(Resource.Id.txtEndQty);
                txtEndQty.Text = $"Үлд: {model.EndQty.ToCurrencyString(2)}";

                // Only a positive quantity is written into the box, with two decimals; for zero or
                // less the box text is not set here.
                if (model.Qty > 0)
                {
                    etQty.Text = model.Qty.ToCurrencyString(2);
                    // Puts the cursor after the last character so typing continues at the end.
                    etQty.SetSelection(etQty.Text.Length);
                }

                btnMinus.Click += (a, e) =>
                {
                    try
                    {
                        // Appending string.Empty turns a null Text into an empty string before
                        // conversion.
                        decimal qty = Conversion.ConvertObjectToDecimal(etQty.Text + string.Empty);

                        // Values at or below 1 drop to 0 instead of going negative, and minus is
                        // disabled. For example 0.5 becomes 0, and 3 becomes 2.
                        if (qty <= 1)
                        {
                            qty = 0;
                            btnMinus.Enabled = false;
                        }
                        else
                        {
                            qty = qty - 1;
                        }

                        etQty.Text = qty.ToCurrencyString(2);
                        etQty.SetSelection(etQty.Text.Length);
                    }
                    catch (Exception exc)
                    {
                        UserInterfaceUtils.ShowError(Context, exc, "Алдаа");
                    }
                };

                btnPlus.Click += (a, e) =>
                {
                    try
                    {
                        // Adds 1 to whatever is typed, for example 2.5 becomes 3.5.
                        var qty = Conversion.ConvertObjectToDecimal(etQty.Text);

                        qty = qty + 1;

                        // Setting Text fires AfterTextChanged, which stores the new value in the
                        // model.
                        etQty.Text = qty.ToCurrencyString(2);
                        etQty.SetSelection(etQty.Text.Length);
                    }
                    catch (Exception exc)
                    {
                        UserInterfaceUtils.ShowError(Context, exc, "Алдаа");
                    }
                };

                imgReceipt.Click += (a, e) =>
                {
                    try
                    {
                        // Passes true here and false from quantity edits, so the listener can tell
                        // a receipt tap from a quantity change.
                        refreshButtonListener?.OnRefreshButtonClickListener(position,true);
                    }
                    catch (Exception exc)
                    {
                        UserInterfaceUtils.ShowError(Context, exc, "Алдаа");
                    }
                };

                etQty.AfterTextChanged += (a, e) => {
                    try
                    {
                        // Runs after every edit, whether typed or made by the buttons, so
                        // model.Qty always follows the box.
                        model.Qty = Conversion.ConvertObjectToDecimal(etQty.Text);
                        btnMinus.Enabled = model.Qty > 0;
                        // Only a line with no status is marked modified; an existing status is
                        // kept.
                        if (model.Status == null) model.Status = EntityStatus.MODIFIED;
                        refreshButtonListener?.OnRefreshButtonClickListener(position, false);
                    }
                    catch (Exception exc)
                    {
                        UserInterfaceUtils.ShowError(Context, exc, "Алдаа");
                    }
                };
                convertView.SetBackgroundResource(Resource.Color.grid_row_bg);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Must be called for receipt taps and quantity changes to reach anyone; without it they
        /// stay inside the adapter.
        /// </summary>
        public void SetRefreshButtonListener(Entity.Interfaces.IRefreshButtonListener listener)
        {
            refreshButtonListener = listener;
        }
    }
}
