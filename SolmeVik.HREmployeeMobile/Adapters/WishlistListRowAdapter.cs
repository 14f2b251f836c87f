/*
 * Shows wishlist documents as list rows with a date, a description and a status line. Items come
 * from a private copy of the constructor's list. GetView refills recycled row views when the list
 * view offers them.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;
using System.Collections.Generic;
using System.Linq;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.HREmployeeMobile.BusinessLogic;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class WishlistListRowAdapter : BaseAdapter<Wishlist>
    {
        private List<Wishlist> items;
        private readonly Activity _context;
        public WishlistListRowAdapter(Activity context, List<Wishlist> wishlists) 
        {
            // ToList gives the adapter its own list, so later changes by the caller do not reach
            // it.
            items = wishlists.ToList();
            _context = context;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The wishlist row layout is inflated only when no recycled view is passed in.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.wishlist_row,
               null);

            var wishlist = items[position];

            var description = view.FindViewById<SmartTextView>(Resource.Id.descriptionWishlstText);
            var wishListDate = view.FindViewById<SmartTextView>(Resource.Id.dateWishlistText);
            var status = view.FindViewById<SmartTextView>(Resource.Id.statusWishlistText);

            // The date is shown as year/month/day, followed by a trailing space.
            wishListDate.Text = wishlist.DocumentDate.ToString("yyyy/MM/dd") + " ";
            description.Text = wishlist.Description;
            // The status text gets a fixed label in front, and a space is added after it.
            status.Text = string.Format("Төлөв: {0} ", wishlist.DocumentStatusStr);

            return view;
        }

        /// <summary>
        /// Count is the size of the copied list.
        /// </summary>
        public override int Count
        {
            get { return items.Count; }
        }

        public override Wishlist this[int position]
        {
            get { return items[position]; }
        }

        public Filter Filter { get; private set; }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
