/*
 * List adapter that fills each "itemdetail_row" with an item's name, code, barcode, quantity, base
 * price and line amount. Taps on the row and on its minus and plus buttons go back through the
 * base adapter's click listeners under the names "View", "QtyMinus" and "QtyPlus", together with
 * the row position. Every row opens in its edit state.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;

using System;
using System.Collections.Generic;

namespace SolmeVik.InvoiceMobile
{
    public class ItemDetailAdapter : BaseListRowAdapter<ItemModel>
    {
        public override string LayoutName
        {
            get
            {
                return "itemdetail_row";
            }
        }

        /// <summary>
        /// The shared database is read from the static LocalDatabase.Database on every access.
        /// </summary>
        protected LocalDatabase localDatabase
        {
            get => LocalDatabase.Database;
        }

        public ItemDetailAdapter(Context context, List<ItemModel> listModels, Action dismiss)
            : base(context, listModels, dismiss)
        {
            // Turns off the base adapter's row background color option for this list.
            UseRowBackGroundColor = false;
        }
        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            // Base setup runs before this row's own controls are filled in.
            base.InitilizeControls(position, convertView, parent);

            var documentRow = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llDocumentRow");
            var llView = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llView");

            AddClickListener(documentRow, "View", position);

            var data = Datasource[position];

            try
            {
                // Hides the read-only panel and shows the editable one, so the quantity buttons
                // are reachable in every row.
                llView.Visibility = ViewStates.Gone;
                ResourcesUtils.FindViewById<LinearLayout>(convertView, "llViewEdit").Visibility = ViewStates.Visible;
                var btnQyMinus = ResourcesUtils.FindViewById<SmartImageButton>(convertView, "btnQtyMinus");
                var btnQyPlus = ResourcesUtils.FindViewById<SmartImageButton>(convertView, "btnQtyPlus");
                var ivItemPicture = ResourcesUtils.FindViewById<SmartImageView>(convertView, "ivItemPicture");

                ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtName").Text = string.Format("{0}", data.Name);
                ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtId").Text = string.Format("Код: {0}", data.Id);
                ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemBarcode").Text = string.Format("Бааркод: {0}", Tools.BarcodeToText(data.Barcode));
                ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemQty").Text = string.Format("{0}", Tools.QtyToText(data.Qty));
                ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemPrice").Text = string.Format("Үнэ: {0}", Tools.AmountToText(data.BasePrice));
                // The amount uses SalePrice while the price label shows BasePrice: with SalePrice
                // 1500 and Qty 2 the row reads 3000, whatever BasePrice is.
                ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemAmount").Text = string.Format("Дүн: {0}", Tools.AmountToText(data.SalePrice * data.Qty));

                AddClickListener(btnQyMinus, "QtyMinus", position);
                AddClickListener(btnQyMinus, "QtyMinus", position);

                AddClickListener(btnQyPlus, "QtyPlus", position);
                AddClickListener(btnQyPlus, "QtyPlus", position);
            }
            catch (Exception ex)
            {
                // A failure while filling one row is shown to the user instead of ending the list
                // drawing.
                UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
            }
        }
    }
}
