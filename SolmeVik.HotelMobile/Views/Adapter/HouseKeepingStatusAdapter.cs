/*
 * Fills one row of a housekeeping list from a RoomView, using the layout
 * info_houseKeepingStatus_row. InitilizeControls runs the base setup first and finds each view by
 * name. It then reads the RoomView at the given position and writes the room id, status label,
 * cleaner and room status, and the begin and end times. Next it tints the status strip by status
 * id. Last, it picks the card background from the row's IsClicked flag and hands the card to the
 * base AddTouchListener.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using System;
using System.Collections.Generic;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.HotelMobile.Entity;

namespace SolmeVik.HotelMobile.Views.Adapter
{
    /// <summary>
    /// Rows are RoomView entries, and the base class supplies Datasource, Context and
    /// AddTouchListener.
    /// </summary>
    public class HouseKeepingStatusAdapter : BaseListViewRowAdapter<RoomView>
    {
        public override string LayoutName
        {
            get { return "info_houseKeepingStatus_row"; }
        }

        public HouseKeepingStatusAdapter(Context context, List<RoomView> listModels, Action dismiss) : base(context, listModels, dismiss)
        {

        }

        #region Abstracts

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);

            // A lookup returns null when the layout has no view with that name, so each text view
            // below is written only when found.
            var cardView = convertView.FindViewById<CardView>("cardView");
            SmartTextView txtRoom = convertView.FindViewById<SmartTextView>("txtRoom");
            SmartTextView txtHouseKeepingStatus = convertView.FindViewById<SmartTextView>("txtHouseKeepingStatus");
            SmartTextView captionCleanedBy = convertView.FindViewById<SmartTextView>("captionCleanedBy");
            SmartTextView txtCleanedBy = convertView.FindViewById<SmartTextView>("txtCleanedBy");
            SmartTextView txtRoomStatus = convertView.FindViewById<SmartTextView>("txtRoomStatus");
            SmartTextView txtBeginDate = convertView.FindViewById<SmartTextView>("txtBeginDate");
            SmartTextView txtEndDate = convertView.FindViewById<SmartTextView>("txtEndDate");
            LinearLayout rowStatus = convertView.FindViewById<LinearLayout>("rowStatus");

            // Datasource is indexed directly, so position must lie within the list given to the
            // constructor.
            var row = base.Datasource[position];

            if (txtRoom != null)
            {
                txtRoom.Text = row.Id;
            }
            if (txtHouseKeepingStatus != null)
            {
                // Ids 1 and 2 have their own labels, and any other value, 3 included, falls
                // through to the third label.
                txtHouseKeepingStatus.Text = row.HouseKeepingStatusPkId == 1 ? "Дууссан" : (row.HouseKeepingStatusPkId == 2 ? "Бохир" : "Эхэлсэн");
            }
            if (captionCleanedBy != null)
            {
                // Id 1 gets one caption and every other id gets the second, so the caption and the
                // status label change together.
                captionCleanedBy.Text = row.HouseKeepingStatusPkId == 1 ? "Цэвэрлэсэн ажилтан" : "Цэвэрлэж буй ажилтан";
            }
            if (txtCleanedBy != null)
            {
                txtCleanedBy.Text = row.CleanedBy;
            }
            if (txtBeginDate != null)
            {
                // Both times use a year-first pattern with 24-hour time and seconds.
                txtBeginDate.Text = string.Format("{0:yyyy/MM/dd HH:mm:ss}", row.BeginDate);
            }
            if (txtEndDate != null)
            {
                txtEndDate.Text = string.Format("{0:yyyy/MM/dd HH:mm:ss}", row.EndDate);

            }
            if (txtRoomStatus != null)
            {
                txtRoomStatus.Text = row.RoomStatusName;

            }
            // The tints match the buttons in HouseKeepingStatusDialog: id 1 green, 2 red, 3
            // orange. SrcAtop tints the drawable and keeps its shape and transparency, and any
            // other id sets no filter here.
            if (row.HouseKeepingStatusPkId == 1)
            {
                rowStatus.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(Android.Graphics.Color.Rgb(41, 186, 15), Android.Graphics.PorterDuff.Mode.SrcAtop));
            }
            else if (row.HouseKeepingStatusPkId == 2)
            {
                rowStatus.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(Android.Graphics.Color.Rgb(222, 20, 14), Android.Graphics.PorterDuff.Mode.SrcAtop));
            }
            else if (row.HouseKeepingStatusPkId == 3)
            {
                rowStatus.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(Android.Graphics.Color.Rgb(246, 167, 19), Android.Graphics.PorterDuff.Mode.SrcAtop));
            }
            if (cardView != null)
            {

                // IsClicked chooses the selected or the plain white drawable, which ResourcesUtils
                // looks up by name at run time.
                cardView.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, row.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));

                // The listener is registered under the action name ViewClick together with this
                // row's position.
                AddTouchListener(cardView, "ViewClick", position);
            }
        }

        #endregion Abstracts
    }
}
