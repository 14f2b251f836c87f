/*
 * Configures the shared info screen for a single employee record by setting the activity id, the
 * "info" layout and "Employee" as the model. The attribute keeps the activity from being recreated
 * on rotation, screen size or keyboard changes.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile
{
    [Activity(
        Label = "Ажилтан",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class EmployeeActivity : BaseInfoActivity
    {
        public EmployeeActivity()
        {
            ActivityId = "Employee";
            LayoutName = "info";
            ModelName = "Employee";
        }
    }
}
