/*
 * Binds one Item to an "info_item_row" list row, showing its Id, name and SalePrice formatted by
 * ToCurrencyString(2). It marks selection through the row background and registers a "ViewClick"
 * touch listener with the row position.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;

namespace SolmeVik.HotelMobile
{
    public class InfoItemListViewAdapter : InfoListViewAdapter<Item>
    {
        public InfoItemListViewAdapter(Context context, List<Item> listModels, Action dismiss) : base(context, listModels, dismiss)
        {

        }

        public override string LayoutName => "info_item_row";

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            // The base setup runs first, before this row's values are written.
            base.InitilizeControls(position, convertView, parent);

            // Views are looked up by name and each is null-checked, so a layout missing one of
            // them still binds the rest.
            var linearLayout = convertView.FindViewById<LinearLayout>("linearLayout");
            var txtItemId = convertView.FindViewById<SmartTextView>("txtItemId");
            var txtItemName = convertView.FindViewById<SmartTextView>("txtItemName");
            var txtSalePrice = convertView.FindViewById<SmartTextView>("txtSalePrice");

            var item = Datasource[position];

            if (txtItemId != null)
                txtItemId.Text = item.Id;

            if (txtItemName != null)
                txtItemName.Text = item.Name;

            if (txtSalePrice != null)
                txtSalePrice.Text = item.SalePrice.ToCurrencyString(2);

            if (linearLayout != null)
            {
                // The background is reset on every bind in both states, so recycled row views do
                // not keep another item's selected look.
                linearLayout.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, item.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
                AddTouchListener(linearLayout, "ViewClick", position);
            }
        }
    }
}
