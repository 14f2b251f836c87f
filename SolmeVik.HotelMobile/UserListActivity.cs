/*
 * Lists hotel users in a searchable info list. UserListActivity configures the generic
 * BaseInfoListViewActivity for HotelUserView and supplies InfoUserListViewAdapter. The adapter
 * binds each row from the user at that position, using the location row layout with a different
 * caption.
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
    [Activity(Label = "Хэрэглэгчдийн жагсаалт", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class UserListActivity : BaseInfoListViewActivity<HotelUserView>
    {
        public UserListActivity()
            : base()
        {
            // These model names select the HotelUserView type that the base activity loads and
            // searches.
            this.ActivityId = "UserList";
            this.ListModelName = "HotelUserView";
            this.ModelName = "HotelUserView";
            // {0} takes the search text; a user matches when the Id or Name contains it, and N
            // keeps non-Latin input as Unicode.
            this.SearchFormat = "(Id LIKE N'%{0}%' OR Name LIKE N'%{0}%')";
        }

        protected override InfoListViewAdapter<HotelUserView> GetInfoListViewAdapter(List<HotelUserView> list)
        {
            // The adapter is created without a dismiss callback.
            return new InfoUserListViewAdapter(this, list, null);
        }
    }


    public class InfoUserListViewAdapter : InfoListViewAdapter<HotelUserView>
    {
        public InfoUserListViewAdapter(Context context, List<HotelUserView> listModels, Action dismiss)
            : base(context, listModels, dismiss)
        {

        }

        public override string LayoutName
        {
            get
            {
                // Reuses the location row layout, so the view ids below are the location ones even
                // though each row shows a user.
                return "info_location_row";
            }
        }

        /// <summary>
        /// Binds one row with the fixed caption, the user's "Id - Name" and a background that shows
        /// the selection state.
        /// </summary>
        public override void InitilizeControls(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);
            Android.Widget.LinearLayout linearLayout = ResourcesUtils.FindViewById<Android.Widget.LinearLayout>(convertView, "linearLayout");
            SmartTextView location = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtLocation");
            Android.Widget.TextView caption = ResourcesUtils.FindViewById<Android.Widget.TextView>(convertView, "txtCaption");

            HotelUserView location_info = this.Datasource[position];

            caption.Text = "Хэрэглэгч";

            if (location != null)
                location.Text = location_info.Id + " - " + location_info.Name;

            if (linearLayout != null)
            {
                // The background is chosen from IsClicked on every bind, because reused row views
                // would otherwise keep another item's highlight.
                linearLayout.SetBackgroundResource(ResourcesUtils.GetIdentifier(base.Context, location_info.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
                // Attaches "ViewClick" with this position so the base adapter knows which user was
                // touched.
                AddTouchListener(linearLayout, "ViewClick", position);
            }
        }
    }
}
