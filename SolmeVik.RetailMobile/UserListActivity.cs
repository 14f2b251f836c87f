/*
 * Defines a user list screen built on the shared info-list base activity. The constructor only
 * sets the activity id and the User model names that the base uses to load and display records.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

using SolmeVik.Droid.UI;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Хэрэглэгчийн жагсаалт", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize))]
    public class UserListActivity : BaseInfoListActivity
    {
        public UserListActivity() : base()
        {
            this.ActivityId = "UserList";
            this.ListModelName = "User";
            this.ModelName = "User";
        }
    }
}
