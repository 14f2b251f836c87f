/*
 * Points the shared info-screen base at the User entity and the "ui_user" layout. The declared
 * configuration changes keep the activity running through rotation and keyboard changes.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.FENVOTRO.Entity;

namespace SolmeVik.Droid.UI
{
    [Activity(Label = "Хэрэглэгч", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class UserActivity : BaseInfoActivity
    {
        public UserActivity()
        {
            ActivityId = "User";
            LayoutName = "ui_user";
            ModelName = "User";
            ModelType = typeof(User);
        }
    }
}
