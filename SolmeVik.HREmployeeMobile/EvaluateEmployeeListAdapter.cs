/*
 * Lists employees in a multi-rater evaluation with a photo, name, position and a rated/unrated
 * state. Photos load over http from the current connection's application server and port. A null
 * image path shows the default user drawable instead.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.HREmployeeMobile
{
    public class EvaluateEmployeeListAdapter : BaseAdapter<MultiRaterEvaluationLine>
    {
        private List<MultiRaterEvaluationLine> items;
        private readonly Activity _context;
        public EvaluateEmployeeListAdapter(Activity context, List<MultiRaterEvaluationLine> employeeLine)
        {
            // ToList gives the adapter its own copy of the caller's list.
            items = employeeLine.ToList();
            _context = context;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.listitem_evaluate_person, null);
            var line = items[position];

            var ivEmpImage = view.FindViewById<SmartImageView>(Resource.Id.ivEmpImage);
            var tvEmpFullName = view.FindViewById<SmartTextView>(Resource.Id.tvEmpFullName);
            var tvPositionName = view.FindViewById<SmartTextView>(Resource.Id.tvPositionName);
            var tvState = view.FindViewById<SmartTextView>(Resource.Id.tvState);

            if (line.ImageUrl != null)
            {
                var file = string.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer,
                    ApplicationController.CurrentConnectionInfo.ApplicationPort, line.ImageUrl);

                ImageService.Instance.LoadUrl(file).Into(ivEmpImage);
            }
            else
            {
                ivEmpImage.SetImageResource(Resource.Drawable.user);
            }
            tvEmpFullName.Text = line.EmployeeName;
            tvPositionName.Text = line.PositionName;
            // A header id of 0 selects the first state text; any other id selects the second.
            tvState.Text = line.MultiRaterSaveHeaderPkId == 0 ? "Үнэлээгүй" : "Үнэлсэн";
            return view;
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override MultiRaterEvaluationLine this[int position]
        {
            get { return items[position]; }
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();

        }
    }
}
