/*
 * Shows the lines of an employee work plan as list rows. GetView maps each line's fields to text:
 * names, plan type, dates, sequence number, work type, points, percentages, project and status.
 * Null numbers are replaced with zero or an empty string before they are shown. The adapter reads
 * from a private copy of the list given to its constructor.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.Data;
using System.Collections.Generic;
using System.Linq;
namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class EmployeeWorkPlanLineListAdapter : BaseAdapter<EmployeeWorkPlanLine>
    {
        private List<EmployeeWorkPlanLine> items;
        private readonly Activity _context;
        public EmployeeWorkPlanLineListAdapter(Activity context, List<EmployeeWorkPlanLine> employeeWorkPlanLines) 
        {
            items = employeeWorkPlanLines.ToList();
            _context = context;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is refilled when available; otherwise the work plan line row layout
            // is inflated.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.employee_workplanline_row,
               null);

            var workPlanLine = items[position];

            var employeeName = view.FindViewById<SmartTextView>(Resource.Id.cupEmployeeNameText);
            var containerName = view.FindViewById<SmartTextView>(Resource.Id.workPlanLineContainerNameText);
            var planType = view.FindViewById<SmartTextView>(Resource.Id.cupWorkPlanLinePlanTypeText);
            var beginDate = view.FindViewById<SmartTextView>(Resource.Id.cupWorkPlanLineBeginDateText);
            var endDate = view.FindViewById<SmartTextView>(Resource.Id.cupWorkPlanLineEndDateText);
            var workNumber = view.FindViewById<SmartTextView>(Resource.Id.cupNumberText);
            var workType = view.FindViewById<SmartTextView>(Resource.Id.cupWorkTypeTextText);
            var mainpoint = view.FindViewById<SmartTextView>(Resource.Id.workPlanLineMainPointText);
            var personalpercent = view.FindViewById<SmartTextView>(Resource.Id.personalPercentText);
            var projectname = view.FindViewById<SmartTextView>(Resource.Id.projectNameText);
            var status = view.FindViewById<SmartTextView>(Resource.Id.statusText);
            var completionEmployeePercentText = view.FindViewById<SmartTextView>(Resource.Id.completionEmployeePercentText);


            employeeName.Text = workPlanLine.CompletionEmployeeName;
            containerName.Text = workPlanLine.WorkName;
            // A null or empty PlanType, or exactly "P", shows the first fixed label. Any other
            // code shows the second label.
            planType.Text = string.IsNullOrEmpty(workPlanLine.PlanType) || workPlanLine.PlanType == "P" ? "Төлөвлөгөөт" : "Төлөвлөгөөт бус";
            // Both dates use the same year/month/day pattern through a composite format item.
            beginDate.Text = string.Format("{0:yyyy/MM/dd}", workPlanLine.BeginDate);
            endDate.Text = string.Format("{0:yyyy/MM/dd}", workPlanLine.EndDate);
            // A missing WorkSequence shows as an empty string rather than a dash.
            workNumber.Text = !workPlanLine.WorkSequence.HasValue ? "" : workPlanLine.WorkSequence.ToString();
            workType.Text = workPlanLine.WorkTypeName;
            // A null MainPoint is shown as 0. The value goes through Conversion.ToCurrencyString
            // with 0 decimal places.
            mainpoint.Text = Conversion.ToCurrencyString(!workPlanLine.MainPoint.HasValue ? 0 : workPlanLine.MainPoint.Value, 0);
            // A null percentage is treated as 0. The value goes through
            // Conversion.ToCurrencyString with 2 decimal places, and a percent sign follows the
            // result. The completion percentage below follows the same steps.
            personalpercent.Text = string.Format("{0:#0}%", Conversion.ToCurrencyString(!workPlanLine.PersonalPercent.HasValue ? 0 : workPlanLine.PersonalPercent.Value, 2));
            completionEmployeePercentText.Text = string.Format("{0:#0}%", Conversion.ToCurrencyString(!workPlanLine.CompletionEmployeePercent.HasValue ? 0 : workPlanLine.CompletionEmployeePercent.Value, 2));
            projectname.Text = workPlanLine.ProjectName;
            status.Text = workPlanLine.EmployeeWorkStatusStr;

            return view;
        }

        /// <summary>
        /// Count comes from the copied list, so it does not follow later changes to the caller's
        /// list.
        /// </summary>
        public override int Count
        {
            get { return items.Count; }
        }

        public override EmployeeWorkPlanLine this[int position]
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
