/*
 * Draws one bank row by filling the location-row layout with a fixed caption and an "Id - Name"
 * label. It tints the row by its selection flag and reports taps on it as ViewClick events for
 * that position.
 */
using Android.Content;
using Android.Views;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Adapters;
using System;
using System.Collections.Generic;
using Android.Widget;
using SolmeVik.HotelMobile.Entity;

namespace SolmeVik.HotelMobile
{
    public class InfoBankListViewAdapter : InfoListViewAdapter<Bank>
    {
        public InfoBankListViewAdapter(Context context, List<Bank> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override string LayoutName
        {
            get
            {
                // Same row layout as InfoPriceChannelListViewAdapter; only the caption text
                // differs.
                return "info_location_row";
            }
        }

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);

            LinearLayout llParent = ResourcesUtils.FindViewById<LinearLayout>(convertView, "linearLayout");
            SmartTextView txtLocation = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtLocation");
            TextView txtCaption = ResourcesUtils.FindViewById<TextView>(convertView, "txtCaption");

            var values = Datasource[position];
            txtCaption.Text = "Банк";
            // For Id "01" and Name "Main" the label reads "01 - Main".
            if (txtLocation != null) txtLocation.Text = values.Id + " - " + values.Name;

            if (llParent != null)
            {
                // IsClicked picks the selected or plain drawable, so the row shows its selection
                // state again after each rebind.
                llParent.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, values.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
                AddTouchListener(llParent, "ViewClick", position);
            }
        }
    }
}
