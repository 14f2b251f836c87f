using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.HotelMobile.Entity.BusinessModel;

namespace SolmeVik.HotelMobile.Views.Adapter
{
    /// <summary>
    /// Өрөөний захиалгын жагсаалтын мөр; сонгосон мөр тодорно
    /// </summary>
    public class BookingDocumentAdapter : BaseListViewRowAdapter<BookingDocumentListModel>
    {
        public override string LayoutName
        {
            get { return "booking_document_row"; }
        }

        public BookingDocumentAdapter(Context context, List<BookingDocumentListModel> listModels, Action dismiss) : base(context, listModels, dismiss)
        {

        }

        #region Abstracts

        /// <summary>
        /// Every field, including the background, is set on each bind, so a reused row view carries
        /// nothing over from the row it showed before.
        /// </summary>
        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);

            LinearLayout llRow = convertView.FindViewById<LinearLayout>("llRow");
            SmartTextView txtDocumentNumber = convertView.FindViewById<SmartTextView>("txtDocumentNumber");
            SmartTextView txtGuestName = convertView.FindViewById<SmartTextView>("txtGuestName");
            SmartTextView txtRoom = convertView.FindViewById<SmartTextView>("txtRoom");
            SmartTextView txtCheckInDate = convertView.FindViewById<SmartTextView>("txtCheckInDate");
            SmartTextView txtCheckOutDate = convertView.FindViewById<SmartTextView>("txtCheckOutDate");
            SmartTextView txtApproveStatus = convertView.FindViewById<SmartTextView>("txtApproveStatus");

            var row = base.Datasource[position];

            txtDocumentNumber.Text = row.DocumentNumber;
            txtGuestName.Text = row.GuestName;
            txtRoom.Text = row.RoomId;
            // In a custom .NET format, "/" is the current culture's date separator and not always
            // a literal slash.
            txtCheckInDate.Text = string.Format("{0:yyyy/MM/dd}", row.CheckInDate);
            txtCheckOutDate.Text = string.Format("{0:yyyy/MM/dd}", row.CheckOutDate);
            txtApproveStatus.Text = row.ApproveStatusStr;

            // The drawable is looked up by name at runtime, so these strings must match the
            // drawable resource names. IsClicked picks the highlighted one.
            llRow.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, row.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
        }

        #endregion Abstracts
    }
}
