/*
 * Shows one row per employee's work plan: photo, name, position, completed over total plan items,
 * and a rounded percent. It also supports text search through Filter. The nested filter copies the
 * adapter's item list into originalData on its first run and searches that copy afterwards. A
 * query matches when it appears, ignoring case, in the employee name, position name or employee
 * id. Matches cross to Java objects in FilterResults and are converted back into a new items list
 * in PublishResults, which then refreshes the list.
 */
using System;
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
using SolmeVik.FENVOTRO.Utils;
using Java.Lang;
using Object = Java.Lang.Object;

namespace SolmeVik.HREmployeeMobile
{
    public class WorkPlanDirectorEmployeeListAdapter : BaseAdapter<EmployeeWorkPlanModel>, IFilterable
    {
        /// <summary>
        /// Stays null until the first filtering run; after that it holds the full list that every
        /// query is matched against.
        /// </summary>
        private List<EmployeeWorkPlanModel> originalData = null;
        private List<EmployeeWorkPlanModel> items;
        private readonly Activity _context;
        public WorkPlanDirectorEmployeeListAdapter(Activity context, List<EmployeeWorkPlanModel> workPlanModels)
        {
            // ToList gives the adapter its own list, so filtering never touches the caller's.
            items = workPlanModels.ToList();
            _context = context;
            Filter = new WorkPlanFilter(this);
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.listitem_director_workplan, null);
            var workPlanModel = items[position];

            var ivEmpImage = view.FindViewById<SmartImageView>(Resource.Id.ivEmpImage);
            var tvEmpFullName = view.FindViewById<SmartTextView>(Resource.Id.tvEmpFullName);
            var tvPositionName = view.FindViewById<SmartTextView>(Resource.Id.tvPositionName);
            var tvCompleted = view.FindViewById<SmartTextView>(Resource.Id.tvCompleted);
            var tvCompletedPercent = view.FindViewById<SmartTextView>(Resource.Id.tvCompletedPercent);
            var tvDailyPlanLabel = view.FindViewById<SmartTextView>(Resource.Id.tvDailyPlanLabel);
            var tvFulFillLabel = view.FindViewById<SmartTextView>(Resource.Id.tvFulFillLabel);
            // Both labels are written on every bind rather than taken from the layout.
            tvDailyPlanLabel.Text = "Төлөвлөгөөт ажил:";
            tvFulFillLabel.Text = "Гүйцэтгэл:";

            // A null image path falls back to the default user drawable; otherwise the photo loads
            // over http from the current connection's server and port.
            if (workPlanModel.ImageUrl != null)
            {
                var file = string.Format("http://{0}:{1}/{2}", ApplicationController.CurrentConnectionInfo.ApplicationServer,
                    ApplicationController.CurrentConnectionInfo.ApplicationPort, workPlanModel.ImageUrl);

                ImageService.Instance.LoadUrl(file).Into(ivEmpImage);
            }
            else
            {
                ivEmpImage.SetImageResource(Resource.Drawable.user);
            }
            tvEmpFullName.Text = workPlanModel.EmployeeName;
            tvPositionName.Text = workPlanModel.PositionName;
            // For example, 4 of 6 completed plan items shows as "4/6".
            tvCompleted.Text = string.Format("{0}/{1}", workPlanModel.WorkPlanCompletedCount, workPlanModel.WorkPlanAllCount);
            // The "#0" format rounds to whole numbers: 66.67 shows "67%" and 0.4 shows "0%".
            tvCompletedPercent.Text = string.Format("{0:#0}%", workPlanModel.PlanPercent);

            return view;
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override EmployeeWorkPlanModel this[int position]
        {
            get { return items[position]; }
        }
        /// <summary>
        /// Created in the constructor and bound to this adapter.
        /// </summary>
        public Filter Filter { get; private set; }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();

        }
        private class WorkPlanFilter : Filter
        {
            private readonly WorkPlanDirectorEmployeeListAdapter _adapter;

            public WorkPlanFilter(WorkPlanDirectorEmployeeListAdapter adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var filterResults = new FilterResults();

                var results = new List<EmployeeWorkPlanModel>();

                // The first run captures the full list. PublishResults later replaces items with a
                // new list, so this snapshot keeps every row.
                if (_adapter.originalData == null)
                    _adapter.originalData = _adapter.items;

                // A null query returns the whole snapshot without running a search.
                if (constraint == null)
                {
                    filterResults.Values = FromArray(_adapter.originalData.Select(r => r.ToJavaObject()).ToArray());
                    filterResults.Count = _adapter.originalData.Count;
                    return filterResults;
                }

                if (_adapter.originalData != null && _adapter.originalData.Any())
                {
                    // Lowercasing the query and each field makes "ana" match a name, position or
                    // id containing "Ana".
                    var searchFor = constraint.ToString().ToLower();

                    results.AddRange(_adapter.originalData
                        .Where(
                            employee => employee.EmployeeName.ToLower().Contains(searchFor) ||
                                        employee.PositionName.ToLower().Contains(searchFor) ||
                                        employee.EmployeeId.ToLower().Contains(searchFor)));
                }


                // Each match is converted to a Java object so the list can travel inside
                // FilterResults to PublishResults.
                filterResults.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
                filterResults.Count = results.Count;

                // Releases the query's Java peer once the search is done.
                constraint.Dispose();

                return filterResults;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                // The results array is disposed once its elements have been converted back into a
                // new items list, and the refresh that follows redraws the rows.
                using (var values = results.Values)
                    _adapter.items = values.ToArray<Object>()
                        .Select(r => r.ToNetObject<EmployeeWorkPlanModel>()).ToList();

                _adapter.NotifyDataSetChanged();
                constraint?.Dispose();
                results.Dispose();
            }
        }
    }
}
