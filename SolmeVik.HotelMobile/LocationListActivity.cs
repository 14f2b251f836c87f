/*
 * Lists locations in a searchable info list. LocationListActivity only configures the generic
 * BaseInfoListViewActivity with the model names and a search filter template, and it supplies the
 * adapter. InfoLocationListViewAdapter fills each row from the Location at that position and
 * attaches the touch handling.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Adapters;
using Android.Content;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Салбарын жагсаалт", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class LocationListActivity : BaseInfoListViewActivity<Location>
    {
        public LocationListActivity()
            : base()
        {
            // These names tell the base list activity which model type to load and show.
            this.ActivityId = "LocationList";
            this.ListModelName = "Location";
            this.ModelName = "Location";
            // Filter template in which {0} takes the search text and matches any Id or Name
            // containing it. The N prefix makes the literal a Unicode string, so Cyrillic input
            // matches.
            this.SearchFormat = "(Id LIKE N'%{0}%' OR Name LIKE N'%{0}%')";
        }

        protected override InfoListViewAdapter<Location> GetInfoListViewAdapter(List<Location> list)
        {
            // The dismiss callback is passed as null here.
            return new InfoLocationListViewAdapter(this, list, null);
        }
    }


    public class InfoLocationListViewAdapter : InfoListViewAdapter<Location>
    {
        public InfoLocationListViewAdapter(Context context, List<Location> listModels, Action dismiss)
            : base(context, listModels, dismiss)
        {

        }

        /// <summary>
        /// Row layout name, resolved by the base adapter; UserListActivity's adapter also uses it.
        /// </summary>
        public override string LayoutName
        {
            get
            {
                return "info_location_row";
            }
        }

        /// <summary>
        /// Binds one row: the caption is fixed, the text is the "Id - Name" of the location, and
        /// the background reflects whether the item is clicked.
        /// </summary>
        public override void InitilizeControls(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);
            Android.Widget.LinearLayout linearLayout = ResourcesUtils.FindViewById<Android.Widget.LinearLayout>(convertView, "linearLayout");
            SmartTextView location = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtLocation");
            Android.Widget.TextView caption = ResourcesUtils.FindViewById<Android.Widget.TextView>(convertView, "txtCaption");

            Location location_info = this.Datasource[position];

            caption.Text = "Салбар";

            // For Id 5 and Name Central, this sets the text to "5 - Central".
            if (location != null)
                location.Text = location_info.Id + " - " + location_info.Name;

            if (linearLayout != null)
            {
                // IsClicked picks the selected or the normal drawable. Rows are re-bound as they
                // scroll, so the highlight follows the data, not the reused view.
                linearLayout.SetBackgroundResource(ResourcesUtils.GetIdentifier(base.Context, location_info.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
                // Registers the row under the "ViewClick" action with its position, so the base
                // adapter can tell which item was touched.
                AddTouchListener(linearLayout, "ViewClick", position);
            }
        }
    }
}
