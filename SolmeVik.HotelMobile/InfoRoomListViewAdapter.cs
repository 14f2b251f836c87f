/*
 * Binds one RoomView to an "info_room_row" list row. It fills the title, room status, housekeeping
 * status, location, block, floor and price from the room's fields. The row background reflects
 * whether the room is clicked, and a "ViewClick" touch listener is registered on the row with its
 * position.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;

using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.HotelMobile
{
    public class InfoRoomListViewAdapter : InfoListViewAdapter<RoomView>
    {
        public InfoRoomListViewAdapter(Context context, List<RoomView> listModels, Action dismiss) : base(context, listModels, dismiss)
        {

        }

        public override string LayoutName => "info_room_row";

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            // The base setup runs before this adapter writes the row's fields.
            base.InitilizeControls(position, convertView, parent);

            // All eight views are looked up by name and each assignment below is null-guarded, so
            // the same adapter works with a layout that shows only some of them.
            var linearLayout = convertView.FindViewById<LinearLayout>("linearLayout");
            var txtName = convertView.FindViewById<SmartTextView>("txtName");
            var txtRoomStatus = convertView.FindViewById<SmartTextView>("txtRoomStatus");
            var txtHouseKeepingStatus = convertView.FindViewById<SmartTextView>("txtHouseKeepingStatus");
            var txtLocation = convertView.FindViewById<SmartTextView>("txtLocation");
            var txtBlockName = convertView.FindViewById<SmartTextView>("txtBlockName");
            var txtFloorName = convertView.FindViewById<SmartTextView>("txtFloorName");
            var txtRoomPrice = convertView.FindViewById<SmartTextView>("txtRoomPrice");

            var room = Datasource[position];

            if (txtName != null)
                txtName.Text = room.Id + " - " + room.Name;

            if (txtRoomStatus != null)
                txtRoomStatus.Text = room.RoomStatusName;

            if (txtHouseKeepingStatus != null)
                txtHouseKeepingStatus.Text = room.HouseKeepingStatusName;

            if (txtLocation != null)
                txtLocation.Text = room.LocationName;

            if (txtBlockName != null)
                txtBlockName.Text = room.HotelBlockName;

            if (txtFloorName != null)
                txtFloorName.Text = room.HotelFloorName;

            if (txtRoomPrice != null)
                txtRoomPrice.Text = room.Price.ToCurrencyString(2);

            if (linearLayout != null)
            {
                // The background is set in both the selected and unselected cases, because a
                // recycled row must lose the previous room's highlight.
                linearLayout.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, room.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
                AddTouchListener(linearLayout, "ViewClick", position);
            }
        }
    }
}
