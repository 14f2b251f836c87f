using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;

namespace SolmeVik.HREmployeeMobile
{
    /// <summary>
    /// A read-only adapter over a copy of the given list. It has no filter, and ids are positions.
    /// </summary>
    public class VideoFileListAdapter : BaseAdapter<VideoFileView>
    {
        private List<VideoFileView> items;
        private readonly Activity _context;

        public VideoFileListAdapter(Activity context, List<VideoFileView> videoFiles)
        {
            items = videoFiles.ToList();
            _context = context;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled convertView is reused. Inflating with a null parent skips the parent's
            // layout params.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.videofile_row, null);
            var videoFile = items[position];

            var txtName = view.FindViewById<SmartTextView>(Resource.Id.txtName);
            var txtVideoType = view.FindViewById<SmartTextView>(Resource.Id.txtVideoType);
            var txtDepartment = view.FindViewById<SmartTextView>(Resource.Id.txtDepartment);
            txtName.Text = videoFile.Name;
            txtVideoType.Text = videoFile.VideoTypeName;
            // The organization name is shown only when DepartmentName is null. An empty department
            // string is shown as it is.
            txtDepartment.Text = videoFile.DepartmentName ?? videoFile.OrganizationName;

            return view;
        }

        public override int Count => items.Count;

        public override VideoFileView this[int position] => items[position];
    }
}
