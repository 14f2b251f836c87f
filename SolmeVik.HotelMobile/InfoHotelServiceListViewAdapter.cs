/*
 * Binds one HotelService to an "info_item_row" list row, showing its Id, name and price formatted
 * by ToCurrencyString(2). It also marks the row as selected or not and hooks a "ViewClick" touch
 * listener to it, using the row's position.
 */
using Android.Content;
using Android.Graphics;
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
    public class InfoHotelServiceListViewAdapter : InfoListViewAdapter<HotelService>
    {
        public InfoHotelServiceListViewAdapter(Context context, List<HotelService> hotelServices, Action dismiss) : base(context, hotelServices, dismiss)
        {

        }

        public override string LayoutName => "info_item_row";

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            // The base setup runs before any field on the row is filled in.
            base.InitilizeControls(position, convertView, parent);

            // Each view is looked up by name and may be absent, so the null checks below let a
            // layout leave out any of these views without failing.
            var linearLayout = convertView.FindViewById<LinearLayout>("linearLayout");
            var txtItemId = convertView.FindViewById<SmartTextView>("txtItemId");
            var txtItemName = convertView.FindViewById<SmartTextView>("txtItemName");
            var txtSalePrice = convertView.FindViewById<SmartTextView>("txtSalePrice");

            // The position passed in indexes straight into the adapter's data list.
            var hotelService = Datasource[position];

            if (txtItemId != null)
                txtItemId.Text = hotelService.Id;

            if (txtItemName != null)
                txtItemName.Text = hotelService.Name;

            if (txtSalePrice != null)
                txtSalePrice.Text = hotelService.Price.ToCurrencyString(2);

            if (linearLayout != null)
            {
                // Both drawables are set explicitly, because a reused row view would otherwise
                // keep the background of whatever item it showed before; IsClicked true gives
                // "click_list_white_selected".
                linearLayout.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, hotelService.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
                AddTouchListener(linearLayout, "ViewClick", position);
            }
        }
    }
}
