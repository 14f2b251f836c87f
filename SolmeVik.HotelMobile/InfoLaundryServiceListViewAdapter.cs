/*
 * Draws one hotel-service row with its code, name and currency-formatted price. It highlights the
 * row when it is selected and reports taps as ViewClick events for the row position.
 * LaundryServiceListActivity uses it as its row adapter.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;

namespace SolmeVik.HotelMobile
{
    public class InfoLaundryServiceListViewAdapter : InfoListViewAdapter<HotelService>
	{
        public InfoLaundryServiceListViewAdapter(Context context, List<HotelService> hotelServices, Action dismiss) : base(context, hotelServices, dismiss)
		{
	
		}
		
        public override string LayoutName
        {
			get
			{
                // Uses the item-row layout; any field missing from it is skipped by the null
                // checks below.
                return "info_item_row";
            }
		}
		
		public override void InitilizeControls(int position, View convertView, ViewGroup parent)
		{
            base.InitilizeControls(position, convertView, parent);
            LinearLayout llParent = ResourcesUtils.FindViewById<LinearLayout>(convertView, "linearLayout");
            SmartTextView txtItemId = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemId");
            SmartTextView txtItemName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtItemName");
            SmartTextView txtSalePrice = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtSalePrice");
            var row = Datasource[position];

            if (txtItemId != null) txtItemId.Text = row.Id;
            if (txtItemName != null) txtItemName.Text = row.Name;
            // ToCurrencyString renders the price the same way the customer balances are shown.
            if (txtSalePrice != null) txtSalePrice.Text = row.Price.ToCurrencyString();

            if (llParent != null)
            {
                // The drawable is looked up by name at bind time, and the selected variant is
                // chosen when IsClicked is true.
                llParent.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, row.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
                // The tap is tagged with this row's position and the event name ViewClick.
                AddTouchListener(llParent, "ViewClick", position);
            }
        }
    }
}
