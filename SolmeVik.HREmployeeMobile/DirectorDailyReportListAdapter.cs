/*
 * Fills list rows with a director's daily-report summary per employee and lets the list be
 * narrowed by a text search. Count, the indexer and GetView all read from items. The nested filter
 * is created once in the constructor and replaces items with a filtered copy. PerformFiltering
 * keeps the first full list in originalData, matches against it and converts each match to a Java
 * object so Android can carry it in FilterResults. PublishResults converts the matches back,
 * replaces items and triggers a redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using Java.Lang;

using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.HREmployeeMobile
{
	public class DirectorDailyReportListAdapter : BaseAdapter<DirectorDailyReportModel>, IFilterable
	{
		/// <summary>
		/// Set from items on the first filter pass and never reassigned, so every later search
		/// scans the full list rather than the previous result.
		/// </summary>
		private List<DirectorDailyReportModel> originalData;
		private List<DirectorDailyReportModel> items;
		readonly Activity _context;

		public Filter Filter { get; private set; }

		public DirectorDailyReportListAdapter(Activity context, List<DirectorDailyReportModel> list)
		{
			// ToList builds a new list, so later changes to the caller's list do not reach the
			// adapter.
			items = list.ToList();
			_context = context;
			Filter = new DailyReportFilter(this);
		}
		/// <summary>
		/// The id is the row's position, so a row's id changes when filtering moves it.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled row view is reused when offered, but its child views are looked up again
			// on every call.
			View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.directorDailyReportList, null);
			var item = items[position];
			SmartImageView photo = view.FindViewById<SmartImageView>(Resource.Id.imageView);
			Droid.Controls.SmartTextView txtEmployeeName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtEmployeeName);
			Droid.Controls.SmartTextView txtPositionName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtPositionName);
			Droid.Controls.SmartTextView txtReportCount = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtReportCount);
			if (item.ImageUrl != null)
			{
				string imageUrl = $"{(ApplicationController.CurrentConnectionInfo.ApplicationServer.Contains("http") ? string.Empty : "http://") + ApplicationController.CurrentConnectionInfo.ApplicationServer}:{ApplicationController.CurrentConnectionInfo.ApplicationPort}/{item.ImageUrl}";
				FFImageLoading.ImageService.Instance.LoadUrl(imageUrl).Into(photo);

			}
			else
			{
				// Rows without an image URL show the bundled default employee picture instead.
				photo.SetImageResource(Resource.Drawable.employee);
			}
            txtEmployeeName.Text = item.EmployeeName;
            txtPositionName.Text = item.PositionName;
            // The report count is shown after a fixed label.
            txtReportCount.Text = $"Нийт: {item.ReportCount}";
            return view;
		}

        public override int Count
        {
            get { return items.Count; }
        }

        public override DirectorDailyReportModel this[int position]
        {
            get { return items[position]; }
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }

        private class DailyReportFilter : Filter
        {
            private readonly DirectorDailyReportListAdapter _adapter;

            public DailyReportFilter(DirectorDailyReportListAdapter adapter)
            {
                this._adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var returnObj = new FilterResults();
                var results = new List<DirectorDailyReportModel>();

                // On the first call items still holds the constructor's copy, so that full list
                // becomes the search base for all later calls.
                if (_adapter.originalData == null)
                {
                    _adapter.originalData = _adapter.items;
                }

                if (constraint == null)
                {
                    // A null constraint returns every original row, restoring the full list. This
                    // path returns before the constraint is disposed.
                    returnObj.Values = FromArray(_adapter.originalData.Select(r => r.ToJavaObject()).ToArray());
                    returnObj.Count = _adapter.originalData.Count;
                    return returnObj;
                }

                if (_adapter.originalData != null && _adapter.originalData.Any())
                {
                    // Compare constraint to all names lowercased.
                    // It they are contained they are added to results.
                    string searchValue = constraint.ToString().ToLower();
                    // Matching is a case-insensitive substring test on name, position or employee
                    // id. For example, the search "ba" keeps a row whose position is "Bank Clerk".
                    // An empty search keeps every row, since every string contains the empty
                    // string.
                    results.AddRange(_adapter.originalData.Where(employee => (employee.EmployeeName.ToLower().Contains(searchValue)
                    || employee.PositionName.ToLower().Contains(searchValue) || employee.EmployeeId.ToLower().Contains(searchValue))));
                }

                // Nasty piece of .NET to Java wrapping, be careful with this!
                returnObj.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
                returnObj.Count = results.Count;

                constraint.Dispose();

                return returnObj;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                // The using block releases the Java array wrapper once its elements have been
                // converted into the new list for items.
                using (var values = results.Values)
                    _adapter.items = values.ToArray<Java.Lang.Object>()
                        .Select(r => r.ToNetObject<DirectorDailyReportModel>()).ToList();

                // Makes the list read Count again and call GetView against the new items.
                _adapter.NotifyDataSetChanged();

                // Don't do this and see GREF counts rising
                constraint?.Dispose();
                results.Dispose();
            }
        }
    }
}
