/*
 * Draws one price-channel row in the same location-row layout as the bank list, with a fixed
 * caption, an "Id - Name" label and a background that depends on selection. Taps are reported as
 * ViewClick events for the row position, and PriceChannelListActivity creates this adapter.
 */
using Android.Content;
using Android.Views;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.Entity;
using System;
using System.Collections.Generic;
using Android.Widget;

namespace SolmeVik.HotelMobile
{
    public class InfoPriceChannelListViewAdapter : InfoListViewAdapter<PriceChanel>
    {
        public InfoPriceChannelListViewAdapter(Context context, List<PriceChanel> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override string LayoutName
        {
            get
            {
                return "info_location_row";
            }
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);

            LinearLayout llParent = ResourcesUtils.FindViewById<LinearLayout>(convertView, "linearLayout");
            TextView txtCaption = ResourcesUtils.FindViewById<TextView>(convertView, "txtCaption");
            SmartTextView txtLocation = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtLocation");

            var values = Datasource[position];
            // The caption is a constant; only the label below changes per row.
            txtCaption.Text = "Нэр";
            // A channel with Id "R1" and Name "Walk-in" is shown as "R1 - Walk-in".
            if (txtLocation != null) txtLocation.Text = values.Id + " - " + values.Name;

            if (llParent != null)
            {
                // Selection is redrawn from IsClicked on every bind.
                llParent.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, values.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
                AddTouchListener(llParent, "ViewClick", position);
            }
        }
    }
}
