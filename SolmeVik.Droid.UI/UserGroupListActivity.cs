/*
 * Registers the user group list screen as a tree list activity whose behaviour comes from the
 * settings assigned in its constructor.
 */
using Android.App;
using Android.Content.PM;

namespace SolmeVik.Droid.UI
{
    /// <summary>
    /// The listed configuration changes are handled without recreating the activity, so rotating
    /// the device keeps the current instance.
    /// </summary>
    [Activity(Label = "Хэрэглэгчийн бүлгийн жагсаалт", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class UserGroupListActivity : BaseTreeInfoListActivity
    {
        public UserGroupListActivity()
            : base()
        {
            ActivityId = "UserGroupList";
            ModelName = "UserGroup";
            ListModelName = "UserGroup";
            EntryFormType = typeof(BaseInfoActivity);
        }
    }
}
