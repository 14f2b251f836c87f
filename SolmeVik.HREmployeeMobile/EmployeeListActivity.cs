/*
 * Configures the shared list screen for employees. Rows come from the "EmployeeView" list model,
 * while the "Employee" model and EmployeeActivity are used for entry. Orientation, screen size and
 * keyboard changes are handled without recreating the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.HREmployeeMobile
{
    [Activity(
        Label = "Ажилтнуудын жагсаалт",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class EmployeeListActivity : BaseInfoListActivity
    {
        public EmployeeListActivity()
        {
            ActivityId = "EmployeeList";
            ListModelName = "EmployeeView";
            ModelName = "Employee";
            // This is the activity type the base list screen uses as its entry form.
            EntryFormType = typeof(EmployeeActivity);
        }
    }
}
