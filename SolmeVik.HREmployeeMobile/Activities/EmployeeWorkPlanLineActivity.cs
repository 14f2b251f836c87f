/*
 * Shows one work plan entry on a read-only detail screen. The constructor names the layout.
 * InitControls then looks up each text view by its string id, reads the entry and the employee and
 * team names from the launching Intent, and copies the entry's fields into the views as text. The
 * shown code only reads the entry and never writes back to it.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Controls;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// Locked to portrait, so the activity is not recreated by rotating the device.
    /// </summary>
    [Activity(Label = "Төлөвлөгөө, гүйцэтгэл", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EmployeeWorkPlanLineActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Read from the Intent under the "WorkPlanLine" key; if it is null, none of the data views
        /// are filled.
        /// </summary>
        EmployeeWorkPlanLine planLine;

        private SmartTextView txtEmployeeTitle;
        private SmartTextView txtEmployeeName;
        private SmartTextView txtWorkName;
        private SmartTextView txtDate;
        private SmartTextView txtWorkType;
        private SmartTextView txtPlanType;
        private SmartTextView txtProject;
        private SmartTextView txtDescription;
        private SmartTextView txtGoal;
        private SmartTextView txtMainPoint;
        private SmartTextView txtCompletionEmployee;
        private SmartTextView txtStatus;
        private SmartTextView txtSequence;
        private SmartTextView txtPersonalPercent;
        private SmartTextView txtCompletionPercent;

        public EmployeeWorkPlanLineActivity()
        {
            // Every control in InitControls is found by a string id that has to exist in this
            // layout.
            LayoutName = "workplan_line";
        }

        public override void InitControls()
        {
            base.InitControls();

            txtEmployeeTitle = ResourcesUtils.FindViewById<SmartTextView>(this, "txtEmployeeTitle");
            txtEmployeeName = ResourcesUtils.FindViewById<SmartTextView>(this, "txtEmployeeName");
            txtWorkName = ResourcesUtils.FindViewById<SmartTextView>(this, "txtWorkName");
            txtDate = ResourcesUtils.FindViewById<SmartTextView>(this, "txtDate");
            txtWorkType = ResourcesUtils.FindViewById<SmartTextView>(this, "txtWorkType");
            txtPlanType = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPlanType");
            txtProject = ResourcesUtils.FindViewById<SmartTextView>(this, "txtProject");
            txtDescription = ResourcesUtils.FindViewById<SmartTextView>(this, "txtDescription");
            txtGoal = ResourcesUtils.FindViewById<SmartTextView>(this, "txtGoal");
            txtMainPoint = ResourcesUtils.FindViewById<SmartTextView>(this, "txtMainPoint");
            txtCompletionEmployee = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCompletionEmployee");
            txtStatus = ResourcesUtils.FindViewById<SmartTextView>(this, "txtStatus");
            txtSequence = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSequence");
            txtCompletionPercent = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCompletionPercent");
            txtPersonalPercent = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPersonalPercent");

            // Keeps the soft keyboard hidden when the screen opens, because the screen only
            // displays text.
            Window.SetSoftInputMode(SoftInput.StateHidden);

            planLine = this.Intent.GetObject<EmployeeWorkPlanLine>("WorkPlanLine");

            string name = this.Intent.GetObject<string>("EmployeeName");
            string teamName = this.Intent.GetObject<string>("TeamName");

            if (planLine != null)
            {
                // A non-empty team name switches both the label and the value to the team, so a
                // team entry shows the team's name instead of the employee's.
                txtEmployeeTitle.Text = string.IsNullOrEmpty(teamName) ? "Ажилтан" : "Баг";
                txtEmployeeName.Text = string.IsNullOrEmpty(teamName) ? name : teamName;

                txtWorkName.Text = planLine.WorkName;
                // Shows the range as two yyyy/MM/dd dates joined by " - ".
                txtDate.Text = string.Format("{0:yyyy/MM/dd} - {1:yyyy/MM/dd}", planLine.BeginDate, planLine.EndDate);
                txtWorkType.Text = planLine.WorkTypeName;
                // A missing or empty PlanType counts the same as "P" and shows the planned label,
                // while any other code shows the unplanned label.
                txtPlanType.Text = string.IsNullOrEmpty(planLine.PlanType) || planLine.PlanType == "P" ? "Төлөвлөгөөт" : "Төлөвлөгөөт бус";
                txtProject.Text = planLine.ProjectName;
                txtDescription.Text = planLine.WorkDesc;
                txtGoal.Text = planLine.Goal;
                // A missing MainPoint is shown as 0 and passed 0 as the second argument, while the
                // two percentages below pass 2.
                txtMainPoint.Text = Conversion.ToCurrencyString(!planLine.MainPoint.HasValue ? 0 : planLine.MainPoint.Value, 0);
                txtCompletionEmployee.Text = planLine.CompletionEmployeeName;
                txtPersonalPercent.Text = Conversion.ToCurrencyString(!planLine.PersonalPercent.HasValue ? 0 : planLine.PersonalPercent.Value, 2);
                txtCompletionPercent.Text = Conversion.ToCurrencyString(!planLine.CompletionEmployeePercent.HasValue ? 0 : planLine.CompletionEmployeePercent.Value, 2);
                txtStatus.Text = planLine.EmployeeWorkStatusStr;
                // Unlike the numeric fields above, a missing sequence is left blank rather than
                // shown as 0.
                txtSequence.Text = !planLine.WorkSequence.HasValue ? "" : planLine.WorkSequence.ToString();
            }
        }
    }
}
