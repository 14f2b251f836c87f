/*
 * Shows employee work plan summaries as list rows. Each row names either a team or a single
 * employee, whichever the plan carries. It also shows the plan type, director, completing
 * employee, date range, status, the completed-to-total count and a percentage. The adapter keeps a
 * private copy of the list it is given, and every member reads from that copy.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.Data;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class EmployeeWorkPlanListAdapter : BaseAdapter<EmployeeWorkPlanModel>
    {
        private List<EmployeeWorkPlanModel> items;
        private readonly Activity _context;
        public EmployeeWorkPlanListAdapter(Activity context, List<EmployeeWorkPlanModel> employeeWorkPlans) 
        {
            items = employeeWorkPlans.ToList();
            _context = context;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused when offered; otherwise the work plan row layout is
            // inflated.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.employee_workplan_row,
               null);

            var employeeWorkPlan = items[position];

            var completionEmployeeName = view.FindViewById<SmartTextView>(Resource.Id.completionEmployeeNameText);
            var workPlanType = view.FindViewById<SmartTextView>(Resource.Id.workPlanTypeText);
            var directorEmployeeName = view.FindViewById<SmartTextView>(Resource.Id.directorEmployeeNameText);
            var beginEndDate = view.FindViewById<SmartTextView>(Resource.Id.cupWorkPlanBeginEndDateText);
            var status = view.FindViewById<SmartTextView>(Resource.Id.statusText);
            var workPlanCount = view.FindViewById<SmartTextView>(Resource.Id.workPlanCountText);
            var planPercent = view.FindViewById<SmartTextView>(Resource.Id.planPercentText);
            var employeeTeamTypeTextText = view.FindViewById<SmartTextView>(Resource.Id.employeeTeamTypeTextText);
            var employeeNameTeamNameText = view.FindViewById<SmartTextView>(Resource.Id.employeeNameTeamNameText);

            // A non-empty TeamName takes priority. The row shows the team label and team name.
            // Only when TeamName is null or empty does it show the employee label and the
            // employee's name.
            if (!string.IsNullOrEmpty(employeeWorkPlan.TeamName))
            {
                employeeTeamTypeTextText.Text = "Баг";
                employeeNameTeamNameText.Text = employeeWorkPlan.TeamName;
            }
            else
            {
                employeeTeamTypeTextText.Text = "Ажилтан";
                employeeNameTeamNameText.Text = employeeWorkPlan.EmployeeName;
            }

            workPlanType.Text = employeeWorkPlan.WorkPlanType;
            directorEmployeeName.Text = employeeWorkPlan.DirectorEmployeeName;
            completionEmployeeName.Text = employeeWorkPlan.CompletionEmployeeName;
            // Begin and end dates share one field, each as year/month/day, joined by " - ".
            beginEndDate.Text = string.Format("{0:yyyy/MM/dd} - {1:yyyy/MM/dd}", employeeWorkPlan.BeginDate, employeeWorkPlan.EndDate);
            status.Text = employeeWorkPlan.PlanStatus;
            // The two counts are shown as completed over total; 3 completed of 5 gives "3/5".
            workPlanCount.Text = string.Format("{0}/{1}", employeeWorkPlan.WorkPlanCompletedCount, employeeWorkPlan.WorkPlanAllCount);
            // For a numeric PlanPercent, the "#0" format prints no decimals and at least one
            // digit, so 87.6 shows as "88%" and 0 as "0%".
            planPercent.Text = string.Format("{0:#0}%", employeeWorkPlan.PlanPercent);
            return view;
        }

        /// <summary>
        /// Count reflects the list copied in the constructor.
        /// </summary>
        public override int Count
        {
            get { return items.Count; }
        }

        public override EmployeeWorkPlanModel this[int position]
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
