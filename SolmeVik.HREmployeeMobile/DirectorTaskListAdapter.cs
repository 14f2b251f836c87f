/*
 * Binds a list of per-employee task summaries to Android list rows and lets a search text narrow
 * that list. GetView fills each row from the current items list, loading a photo from the
 * application server when the model has one. The nested filter saves the first full list in
 * originalData and matches the search against it on a background thread. PublishResults then swaps
 * in the matching rows and refreshes the list, so later searches start from the full set and not
 * from the last result.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.HREmployeeMobile
{
    public class DirectorTaskListAdapter : BaseAdapter<DirectorTaskModel>, IFilterable
    {
        /// <summary>
        /// Full list before any filtering; null until the first filtering call sets it.
        /// </summary>
        private List<DirectorTaskModel> originalData;

        /// <summary>
        /// Rows currently shown; replaced by each published filter result.
        /// </summary>
        private List<DirectorTaskModel> items;
        private readonly Activity _context;

        /// <summary>
        /// The row position doubles as the id, so an id points into the filtered list and changes
        /// when the filter changes.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public DirectorTaskListAdapter(Activity context, List<DirectorTaskModel> directorTasks) 
        {
            // ToList builds a new list, so later changes to the caller's list do not change the
            // rows.
            items = directorTasks.ToList();
            _context = context;
            Filter = new TaskFilter(this);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row view is filled again; only when there is none is a new one inflated.
            View view      = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.Item_DirectorTaskList, null);
            var  directory = items[position];

            var image         = view.FindViewById<SmartImageView>(Resource.Id.image);
            var txtFirstName  = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.txt_first_name);
            var txtLastName   = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.txt_last_name);
            var txtTaskCounts = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.txt_task_counts);
            var txtTaskPercent  = view.FindViewById<SolmeVik.Droid.Controls.SmartTextView>(Resource.Id.txt_task_percent);
            if (directory.ImageUrl != null)
            {
                // The stored image path is relative: it is appended after the application server's
                // host and port with a slash, over plain http.
                var        urlForImage = $"http://{ApplicationController.CurrentConnectionInfo.ApplicationServer}:{ApplicationController.CurrentConnectionInfo.ApplicationPort}/{directory.ImageUrl}";
                ImageService.Instance.LoadUrl(urlForImage).Into(image);
            }
            else
            {
                // With no image path, a bundled drawable is shown and nothing is downloaded.
                image.SetImageResource(Resource.Drawable.watermark_red);
            }

            txtFirstName.Text  = directory.EmployeeName;
            txtLastName.Text   = directory.PositionName;
            // Shows completed over total, e.g. 3 completed of 8 gives "3/8".
            txtTaskCounts.Text = $"{directory.TaskCompletedCount}/{directory.TaskAllCount}";
            txtTaskPercent.Text = $"{directory.TaskPercent}%";
            return view;
        }

        public override int Count => items.Count;

        public override DirectorTaskModel this[int position] => items[position];

        public Filter Filter { get; private set; }

        private class TaskFilter : Android.Widget.Filter
        {
            private readonly DirectorTaskListAdapter _adapter;

            public TaskFilter(DirectorTaskListAdapter adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var results              = new FilterResults();
                var filteredHolidayCalendarModels = new List<DirectorTaskModel>();
                // On the first call this saves the list that is showing as the full list.
                // PublishResults assigns a new list to items, so this reference stays on the full
                // set afterwards.
                if (_adapter.originalData == null)
                {
                    _adapter.originalData = _adapter.items;
                }

                // A null search returns the whole saved list; it returns before the disposal at
                // the end.
                if (constraint == null)
                {
                    results.Values = Java.Lang.Object.FromArray(_adapter.originalData.Select(r => r.ToJavaObject()).ToArray());
                    results.Count  = _adapter.originalData.Count;
                    return results;
                }

                if (_adapter.originalData != null && _adapter.originalData.Any())
                {
                    // Lower-casing both sides makes the match case-insensitive: "ann" keeps a row
                    // whose name, position name or employee id contains "Ann" or "ann".
                    var filterString = constraint.ToString().ToLower();
                    filteredHolidayCalendarModels.AddRange(_adapter.originalData.Where(employee => employee.EmployeeName.ToLower().Contains(filterString) || employee.PositionName.ToLower().Contains(filterString)  || employee.EmployeeId.ToLower().Contains(filterString)));
                }

                // Models are wrapped as Java objects because FilterResults carries its values as a
                // Java object over to PublishResults.
                results.Values = Java.Lang.Object.FromArray(filteredHolidayCalendarModels.Select(r => r.ToJavaObject()).ToArray());
                results.Count  = filteredHolidayCalendarModels.Count;
                constraint.Dispose();
                return results;
            }

            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                // Runs on the UI thread after PerformFiltering; the Java array is unwrapped back
                // into models and becomes the shown list.
                using (var values = results.Values)
                    _adapter.items = values.ToArray<Java.Lang.Object>().Select(r => r.ToNetObject<DirectorTaskModel>()).ToList();

                // Makes the list view read Count and the rows again.
                _adapter.NotifyDataSetChanged();
                constraint?.Dispose();
                results.Dispose();
            }
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
