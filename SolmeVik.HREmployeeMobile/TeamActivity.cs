/*
 * Registers a team detail screen that sets up the shared info-activity base with activity id
 * "Team", layout "info" and model "Team". The activity is not recreated on orientation, keyboard
 * or screen-size changes.
 */
using Android.App;
using Android.Content;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.Droid.UI;

namespace SolmeVik.HREmployeeMobile
{
    [Activity(Label = "Баг", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation |
    Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class TeamActivity : BaseInfoActivity
    {
        public TeamActivity()
        {
            ActivityId = "Team";
            LayoutName = "info";
            ModelName = "Team";
        }
    }
}
