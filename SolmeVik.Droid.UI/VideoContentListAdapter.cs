/*
 * Feeds a list view with support video contents, showing each one's position starting at one and
 * its name. The constructor copies the given list, so later changes to the caller's list do not
 * reach the adapter. Count, the indexer and GetView all read that copy.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.FENVOTRO.Entity.Model;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.Droid.UI
{
    public class VideoContentListAdapter : BaseAdapter<SupportVideosContent>
    {
        private List<SupportVideosContent> _videoContents;
        private readonly Activity _context;

        public VideoContentListAdapter(Activity context, List<SupportVideosContent> videoContents)
        {
            _videoContents = videoContents.ToList();
            _context = context;
        }

        public override long GetItemId(int position)
        {
            // The row id is simply its position.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses a recycled row when one is offered; otherwise it inflates a new row without a
            // parent.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.ui_videocontent_row, null);

            var parameter = _videoContents[position];
            TextView txtNumber = view.FindViewById<TextView>(Resource.Id.txtNumber);
            // Numbers start at one, so position 0 shows "1".
            txtNumber.Text = (position + 1).ToString();

            TextView txtName = view.FindViewById<TextView>(Resource.Id.txtName);
            txtName.Text = parameter.Name;

            return view;
        }

        public override int Count => _videoContents.Count;

        public override SupportVideosContent this[int position] => _videoContents[position];

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
