/*
 * Shows one summary row per team: name, member count, completed over total tasks, and percent. It
 * also supports text search through Filter. The nested filter copies the adapter's item list into
 * originalData on its first run and filters from that copy afterwards. It matches the lowercased
 * query as a substring of the team name or team id. Matches are converted to Java objects for
 * FilterResults, then turned back into a new items list in PublishResults, which refreshes the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Utils;
using Java.Lang;
using Object = Java.Lang.Object;

namespace SolmeVik.HREmployeeMobile
{
    public class DirectorTeamTaskListAdapter : BaseAdapter<DirectorTaskModel>, IFilterable
    {
        /// <summary>
        /// Stays null until the first filtering run; after that it holds the unfiltered list that
        /// every search starts from.
        /// </summary>
        private List<DirectorTaskModel> originalData = null;
        private List<DirectorTaskModel> items;
        private readonly Activity _context;

        public DirectorTeamTaskListAdapter(Activity context, List<DirectorTaskModel> directorTasks)
        {
            // ToList gives the adapter its own list, separate from the caller's.
            items = directorTasks.ToList();
            _context = context;
            Filter = new TaskFilter(this);
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.listitem_director_team_task, null);
            var tasks = items[position];

            var tvTeamName = view.FindViewById<SmartTextView>(Resource.Id.tvTeamName);
            var tvMemberCount = view.FindViewById<SmartTextView>(Resource.Id.tvMemberCount);
            var tvCompleted = view.FindViewById<SmartTextView>(Resource.Id.tvCompleted);
            var tvCompletedPercent = view.FindViewById<SmartTextView>(Resource.Id.tvCompletedPercent);

            tvTeamName.Text = tasks.TeamName;
            tvMemberCount.Text = string.Format("Гишүүдийн тоо: {0}", tasks.MemberCount);
            // For example, 3 of 5 tasks done shows as "3/5".
            tvCompleted.Text = $"{tasks.TaskCompletedCount}/{tasks.TaskAllCount}";
            tvCompletedPercent.Text = $"{tasks.TaskPercent}%";
            return view;
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override DirectorTaskModel this[int position]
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


        private class TaskFilter : Filter
        {
            private readonly DirectorTeamTaskListAdapter _adapter;

            public TaskFilter(DirectorTeamTaskListAdapter adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var filterResults = new FilterResults();

                var results = new List<DirectorTaskModel>();

                // On the first run items is still the full list, and PublishResults later replaces
                // items with a new list, so this snapshot is never narrowed.
                if (_adapter.originalData == null)
                    _adapter.originalData = _adapter.items;

                // A null query restores the whole snapshot.
                if (constraint == null)
                {
                    filterResults.Values = FromArray(_adapter.originalData.Select(r => r.ToJavaObject()).ToArray());
                    filterResults.Count = _adapter.originalData.Count;
                    return filterResults;
                }

                if (_adapter.originalData != null && _adapter.originalData.Any())
                {
                    // Both sides are lowercased, so matching ignores case: "sal" matches a team
                    // named "Sales".
                    var searchFor = constraint.ToString().ToLower();

                    results.AddRange(_adapter.originalData
                        .Where(
                            employee =>
                                             employee.TeamName.ToLower().Contains(searchFor) ||
                                        employee.TeamId.ToLower().Contains(searchFor)));
                }

                // If the snapshot is empty, no search runs and an empty result with Count 0 is
                // returned.
                filterResults.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
                filterResults.Count = results.Count;

                constraint.Dispose();

                return filterResults;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                // The Java array is disposed after its elements have been converted back into a
                // fresh items list.
                using (var values = results.Values)
                    _adapter.items = values.ToArray<Object>()
                        .Select(r => r.ToNetObject<DirectorTaskModel>()).ToList();

                _adapter.NotifyDataSetChanged();
                constraint?.Dispose();
                results.Dispose();
            }
        }
    }
}
