/*
 * Lists User records with the "ui_user_list" layout and opens UserActivity as the entry form. The
 * declared configuration changes keep it running through rotation and keyboard changes.
 */
using Android.App;
using Android.Content.PM;

namespace SolmeVik.Droid.UI
{
    [Activity(Label = "Хэрэглэгчийн жагсаалт", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class UserListActivity : BaseInfoListActivity
    {
        public UserListActivity()
        {
            ActivityId = "UserList";
            ListModelName = "User";
            ModelName = "User";
            LayoutName = "ui_user_list";
            EntryFormType = typeof(UserActivity);
        }
    }
}
