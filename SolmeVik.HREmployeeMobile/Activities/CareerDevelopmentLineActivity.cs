/*
 * Displays one career development line read-only. The launching intent carries an
 * EmployeeCareerDevelopmentModel under the key "CareerModel", and InitControls copies its
 * position, degree, experience, salary, bonus and requirement values into six text views.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Entity;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Карьер хөгжил", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CareerDevelopmentLineActivity : BaseAppCompatActivity
    {
        private SmartTextView txtPositionName;
        private SmartTextView txtPositionDegree;
        private SmartTextView txtWorkExperience;
        private SmartTextView txtSalary;
        private SmartTextView txtBonus;
        private SmartTextView txtRequirements;

        public CareerDevelopmentLineActivity()
        {
            // Names the layout resource for this screen. The string ids passed to FindViewById
            // below refer to views in it.
            LayoutName = "career_development_line";
        }
        public override void InitControls()
        {
            base.InitControls();
            txtPositionName = this.FindViewById<SmartTextView>("txtPositionName");
            txtPositionDegree = this.FindViewById<SmartTextView>("txtPositionDegree");
            txtWorkExperience = this.FindViewById<SmartTextView>("txtWorkExperience");
            txtSalary = this.FindViewById<SmartTextView>("txtSalary");
            txtBonus = this.FindViewById<SmartTextView>("txtBonus");
            txtRequirements = this.FindViewById<SmartTextView>("txtRequirements");
            // The model comes only from this intent extra, so the code that starts this activity
            // has to put it there. WorkExperience is the one non-string value and becomes text
            // through ToString.
            var careerModel = this.Intent.GetObject<EmployeeCareerDevelopmentModel>("CareerModel");
            RunOnUiThread(() =>
            {
                txtPositionName.Text = careerModel.PositionName;
                txtPositionDegree.Text = careerModel.PositionDegreeName;
                txtWorkExperience.Text = careerModel.WorkExperience.ToString();
                txtBonus.Text = careerModel.Bonus;
                txtSalary.Text = careerModel.Salary;
                txtRequirements.Text = careerModel.Requirements;
            });
        }
    }
}
