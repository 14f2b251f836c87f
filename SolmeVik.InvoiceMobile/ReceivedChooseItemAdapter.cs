/*
 * List adapter for received-invoice lines on "chooseitem_row". Each row shows the item code and
 * name, quantity, price and amount, and holds a hidden action panel. Tapping a row opens its panel
 * and closes the one opened before, which is tracked in a static field shared by every instance of
 * the adapter. The panel's quantity, discount and delete buttons, and the quantity text, report
 * back through the base adapter's click listeners under named actions with the row position.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.InvoiceMobile.Entity;

namespace SolmeVik.InvoiceMobile
{
    public class ReceivedChooseItemAdapter : BaseListRowAdapter<ReceivedInvoiceLine>
    {
        /// <summary>
        /// Last opened action panel. Because the field is static, opening a panel in one list also
        /// closes a panel left open by another instance.
        /// </summary>
        static LinearLayout OldllBtn;
        public override string LayoutName
        {
            get
            {
                return "chooseitem_row";
            }
        }

        public ReceivedChooseItemAdapter(Context context, List<ReceivedInvoiceLine> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            try
            {
                // Base setup runs inside the try, so its failures are also shown through the error
                // dialog below.
                base.InitilizeControls(position, convertView, parent);
                LinearLayout llDocumentRow = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llDocumentRow");
                LinearLayout llEditLabel = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llEditLabel");
                SmartTextView txtItem = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItem");
                SmartTextView txtItemQty = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemQty");
                SmartTextView txtPrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtPrice");
                SmartTextView txtAmount = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtAmount");

                ImageButton ibQtyAdd = ResourcesUtils.FindViewById<ImageButton>(convertView, "ibQtyPlus");
                ImageButton ibQtyMinus = ResourcesUtils.FindViewById<ImageButton>(convertView, "ibQtyMinus");
                SmartButton btDelete = ResourcesUtils.FindViewById<SmartButton>(convertView, "btDelete");
                SmartButton btDiscount = ResourcesUtils.FindViewById<SmartButton>(convertView, "btDiscount");

                // Every row starts with its panel closed, including a reused view whose panel was
                // left open.
                llEditLabel.Visibility = ViewStates.Gone;
                btDelete.SetBackgroundTint("red");
                btDiscount.SetBackgroundTint("blue");

                ReceivedInvoiceLine itemRow = Datasource[position];
                txtItem.Text = string.Format("{0} - {1}", itemRow.ItemId, itemRow.ItemName);
                txtItemQty.Text = Tools.QtyToText(itemRow.Qty);
                txtPrice.Text = string.Format("Үнэ: {0}", Tools.QtyToText(itemRow.Price));
                txtAmount.Text = string.Format("Дүн: {0}", Tools.AmountToText(itemRow.Amount));

                llDocumentRow.Click += (object sender, EventArgs args) =>
                {
                    try { 
                    // Closes the previously opened panel first: tapping row A and then row B
                    // leaves only B's panel visible. Tapping the same row again keeps its panel
                    // open.
                    if (OldllBtn != null)
                    {
                        OldllBtn.Visibility = ViewStates.Gone;
                        OldllBtn = null;
                    }
                    OldllBtn = llEditLabel;
                    llEditLabel.Visibility = ViewStates.Visible;
                    } catch { }
                };

                AddClickListener(ibQtyMinus, "QtyMinus", position);
                AddClickListener(ibQtyAdd, "QtyPlus", position);
                // The quantity text is registered under "TextChanged", so the base adapter's
                // handler receives that name when the text is tapped.
                AddClickListener(txtItemQty, "TextChanged", position);
                AddClickListener(btDiscount, "Discount", position);
                AddClickListener(btDelete, "Delete", position);

                // The shadowed background is applied last, to the whole row view.
                convertView.SetBackgroundResource(Resource.Drawable.background_with_shadow);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
