/*
 * Renders task rows showing the term, overdue days, description, performance date and value,
 * status, a read-only rating, and a colour tag for the task level. Which name fields appear
 * depends on the task's IsDirector flag and on the isTeam value fixed when the adapter is built.
 * The adapter keeps its own copy of the supplied list and has no filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using Com.Syncfusion.Rating;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using AndroidX.Core.Content;
using Java.Lang;

namespace SolmeVik.HREmployeeMobile
{
    public class EmployeeTaskListAdapter : BaseAdapter<DirectorTask>
    {
        private List<DirectorTask> items;
        private readonly Activity _context;
        /// <summary>
        /// Set once in the constructor, so it applies to every row alike.
        /// </summary>
        private bool isTeam;

        public EmployeeTaskListAdapter(Activity context, List<DirectorTask> directorTasks, bool isTeam = false)
        {
            items = directorTasks.ToList();
            _context = context;
            this.isTeam = isTeam;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.listitem_director_task, null);
            var tasks = items[position];

            var ll = view.FindViewById<LinearLayout>(Resource.Id.llProgress);
            ll.Enabled = false;

            var tvUpperApproveLabel = view.FindViewById<SmartTextView>(Resource.Id.tvUpperApproveLabel);
            var tvTeamName = view.FindViewById<SmartTextView>(Resource.Id.tvTeamName);
            var tvEmployeeName = view.FindViewById<SmartTextView>(Resource.Id.tvEmployeeName);
            var tvTaskTerm = view.FindViewById<SmartTextView>(Resource.Id.tvTaskTerm);
            var tvDaysRemained = view.FindViewById<SmartTextView>(Resource.Id.tvDaysRemained);
            var tvTaskDescription = view.FindViewById<SmartTextView>(Resource.Id.tvTaskDescription);
            var tvTaskScore = view.FindViewById<SmartTextView>(Resource.Id.tvTaskScore);
            var tvTaskScorePercent = view.FindViewById<SmartTextView>(Resource.Id.tvTaskScorePercent);
            var tvTaskStatus = view.FindViewById<SmartTextView>(Resource.Id.tvTaskStatus);
            var sfrateProgress = view.FindViewById<SfRating>(Resource.Id.sfrateProgress);
            var btnTaskLevel = view.FindViewById<Button>(Resource.Id.btnTaskLevel);
            // Both branches set visibility because a recycled row would otherwise keep the state
            // left by the task it showed before.
            if (tasks.IsDirector == "Y")
            {
                tvUpperApproveLabel.Visibility = ViewStates.Gone;
                tvEmployeeName.Visibility = ViewStates.Gone;
            }
            else
            {
                tvUpperApproveLabel.Visibility = ViewStates.Visible;
                tvEmployeeName.Visibility = ViewStates.Visible;
            }
            if (isTeam)
            {
                tvTeamName.Visibility = ViewStates.Visible;
                // The team name is shown only for adapters built with isTeam true.
                tvTeamName.Text = $"Баг: {tasks.TeamName}"; 
            }

            tvEmployeeName.Text = tasks.DirectorEmployeeName;
            tvTaskTerm.Text = $"{tasks.BeginDate:yyyy/MM/dd}-{tasks.EndDate:yyyy/MM/dd}";
            // Subtracting the end date from now gives a positive day count only after the end date
            // has passed. Days truncates toward zero, so an end 3 days 5 hours ago shows "3" on
            // red, while 20 hours past shows nothing.
            TimeSpan diffResult = DateTime.Now.Subtract(tasks.EndDate);
            if (diffResult.Days > 0)
            {
                tvDaysRemained.Text = diffResult.Days.ToString();
                // SrcAtop tints the existing background drawable rather than replacing it.
                tvDaysRemained.Background.SetColorFilter(new PorterDuffColorFilter(Color.Rgb(253, 49, 49), PorterDuff.Mode.SrcAtop));
            }
            else
            {
                tvDaysRemained.Text = string.Empty;
                tvDaysRemained.Background.SetColorFilter(new PorterDuffColorFilter(new Color(ContextCompat.GetColor(_context, Resource.Color.colorButton)), PorterDuff.Mode.SrcAtop));
            }
            tvTaskDescription.Text = tasks.TaskDescription;
            // Shows the performance date when one is set, otherwise "-".
            tvTaskScore.Text = tasks.TaskPerformanceDate != null
                ? string.Format("{0:yyyy/MM/dd}", tasks.TaskPerformanceDate)
                : "-";
            tvTaskScorePercent.Text = tasks.TaskPerformance.ToString();
            tvTaskStatus.Text = tasks.TaskStatusName;

            // DirectorRate is cast to double for the rating control, which is made read-only so
            // the row only displays the score.
            sfrateProgress.Value = (double)tasks.DirectorRate;
            sfrateProgress.ReadOnly = true;
            // Level 1 is green, level 2 is yellow, and any other value, including 0, is red.
            if (tasks.TaskLevel == 1)
            {
                btnTaskLevel.SetBackgroundResource(Resource.Drawable.greenRectangle);
            }
            else if (tasks.TaskLevel == 2)
            {
                btnTaskLevel.SetBackgroundResource(Resource.Drawable.yellowRectangle);
            }
            else
            {
                btnTaskLevel.SetBackgroundResource(Resource.Drawable.redRectangle);
            }

            return view;
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override DirectorTask this[int position]
        {
            get { return items[position]; }
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();

        }
    }
}
