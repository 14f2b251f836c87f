/*
 * Fills list rows with work-plan progress for a director's teams and lets the list be narrowed by
 * a text search. Count, the indexer and GetView read from items. The nested filter, created once
 * in the constructor, replaces items with a filtered copy. PerformFiltering searches the full list
 * kept in originalData and wraps the matches as Java objects for FilterResults. PublishResults
 * unwraps them back into items and redraws.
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
	public class WorkPlanDirectorTeamListAdapter : BaseAdapter<EmployeeWorkPlanModel>, IFilterable
	{
		/// <summary>
		/// Filled from items on the first filter pass and not reassigned, so each search covers
		/// every team rather than the last result.
		/// </summary>
		private List<EmployeeWorkPlanModel> originalData;
		private List<EmployeeWorkPlanModel> items;
		readonly Activity _context;

		public Filter Filter { get; private set; }

		public WorkPlanDirectorTeamListAdapter(Activity context, List<EmployeeWorkPlanModel> workPlanModels)
		{
			// ToList gives the adapter its own list, apart from the caller's.
			items = workPlanModels.ToList();
			_context = context;
			// The filter is built once and reaches into this adapter's private lists for its reads
			// and writes.
			Filter = new PlanFilter(this);
		}
		/// <summary>
		/// The id is the position, so it shifts when filtering reorders or removes rows.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled row view is reused, and its child views are looked up again on every
			// call.
			View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.workPlanDirectorTeamList, null);
			var item = items[position];
			Droid.Controls.SmartTextView txtTeamName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtTeamName);
			Droid.Controls.SmartTextView txtMemberCount = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtMemberCount);
			Droid.Controls.SmartTextView txtPlanChecked = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtPlanChecked);
			Droid.Controls.SmartTextView txtPlanPercent = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtPlanPercent);
            SmartImageView imageViewTeam = view.FindViewById<SmartImageView>(Resource.Id.imageViewTeam);

			txtTeamName.Text = item.TeamName;
			txtMemberCount.Text = $"Гишүүдийн тоо: {item.MemberCount}";

			// Shows completed over total plans; for example, 3 of 5 done gives "3/5".
			txtPlanChecked.Text = $"{item.WorkPlanCompletedCount}/{item.WorkPlanAllCount}";
			// The "#0" format rounds to a whole number with at least one digit. For example, 66.67
			// gives "67%" and 0.4 gives "0%".
			txtPlanPercent.Text = $"{item.PlanPercent:#0}%";
            
            if (item.ImageUrl != null)
            {
                string imageUrl = $"http://{ApplicationController.CurrentConnectionInfo.ApplicationServer}:{ApplicationController.CurrentConnectionInfo.ApplicationPort}/{item.ImageUrl}";
                FFImageLoading.ImageService.Instance.LoadUrl(imageUrl).Into(imageViewTeam);

            }
            else
            {
                // Teams with no image URL show the bundled default team picture.
                imageViewTeam.SetImageResource(Resource.Drawable.team);
            }
			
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

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }

        private class PlanFilter : Filter
        {
            private readonly WorkPlanDirectorTeamListAdapter _adapter;

            public PlanFilter(WorkPlanDirectorTeamListAdapter adapter)
            {
                this._adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var returnObj = new FilterResults();
                var results = new List<EmployeeWorkPlanModel>();

                if (_adapter.originalData == null)
                {
                    // On the first call items still holds the constructor's full copy, and that
                    // list stays the search base.
                    _adapter.originalData = _adapter.items;
                }

                if (constraint == null)
                {
                    // A null constraint returns every original team, restoring the full list.
                    returnObj.Values = FromArray(_adapter.originalData.Select(r => r.ToJavaObject()).ToArray());
                    returnObj.Count = _adapter.originalData.Count;
                    return returnObj;
                }

                if (_adapter.originalData != null && _adapter.originalData.Any())
                {
                    // Compare constraint to all names lowercased.
                    // It they are contained they are added to results.
                    string searchValue = constraint.ToString().ToLower();
                    // A team is kept when its name or id contains the lowercased search text. For
                    // example, "sal" keeps a team named "Sales". An empty search keeps every team.
                    results.AddRange(_adapter.originalData.Where(employee => (employee.TeamName.ToLower().Contains(searchValue)
                    || employee.TeamId.ToLower().Contains(searchValue))));
                }

                // Nasty piece of .NET to Java wrapping, be careful with this!
                returnObj.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
                returnObj.Count = results.Count;

                // The constraint is disposed only on this non-null path, because the null path
                // returns before reaching it.
                constraint.Dispose();

                return returnObj;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                // The Java array wrapper is released after its elements are converted into the new
                // items list.
                using (var values = results.Values)
                    _adapter.items = values.ToArray<Java.Lang.Object>()
                        .Select(r => r.ToNetObject<EmployeeWorkPlanModel>()).ToList();

                // The list then re-reads Count and calls GetView against the filtered items.
                _adapter.NotifyDataSetChanged();

                // Don't do this and see GREF counts rising
                constraint?.Dispose();
                results.Dispose();
            }
        }
    }
}
