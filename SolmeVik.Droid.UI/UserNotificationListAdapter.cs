using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Lang;
using SolmeVik.FENVOTRO.Entity;

namespace SolmeVik.Droid.UI
{
    public class UserNotificationListAdapter : BaseAdapter<UserNotificationLog>
    {
        private List<UserNotificationLog> Notification;
        private readonly Activity context;

        public UserNotificationListAdapter(Activity context, List<UserNotificationLog> list)
        {
            // The list is copied, so later changes to the caller's list do not show here until a
            // new adapter is built.
            Notification = list.ToList();
            this.context = context;
        }

        public override long GetItemId(int position)
        {
            // The ID is the row index, so it is not stable when rows move.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
                convertView = context.LayoutInflater.Inflate(Resource.Layout.ui_notificationlist_row, null);
            var view = convertView;

            var item = Notification[position];
            TextView txtTitle = view.FindViewById<TextView>(Resource.Id.txtTitle);

            // True when IsSeen differs from YES; only then does the card get the tinted
            // background.
            bool isSeen =  item.IsSeen != SolmeVik.FENVOTRO.Common.EntityValue.YES;
            txtTitle.Text = item.Title;
            if (isSeen)
            {
                var card = view.FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvNotification);
                card.SetCardBackgroundColor((int) Color.ParseColor("#EEEDE6"));

            }

            var txtDate = view.FindViewById<TextView>(Resource.Id.txtDate);
            txtDate.Text = $"{item.CreatedDate:yyyy/MM/dd}";

            TextView txtBody = view.FindViewById<TextView>(Resource.Id.txtBody);
            txtBody.Text = item.Body;

            return view;
        }

        /// <summary>
        /// Each position has its own view type (see GetItemViewType), so convertView only comes
        /// back for the same position. Max keeps the count at one or more for an empty list.
        /// </summary>
        public override int ViewTypeCount => System.Math.Max(1, Count);

        public override int GetItemViewType(int position)
        {
            return position;
        }


        public override int Count
        {
            get
            {
                return Notification.Count;
            }

        }

        public override UserNotificationLog this[int position]
        {
            get
            {
                return Notification[position];
            }
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
