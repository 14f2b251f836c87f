/*
 * Declares the room status list screen through its base list activity. The constructor sets the
 * activity id, the list and model names, and uses RoomStatusActivity as the entry form type.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Өрөөний төлөв", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class RoomStatusListActivity : BaseInfoListActivity
    {
        public RoomStatusListActivity()
        {
            ActivityId = "RoomStatusList";
            ListModelName = "RoomStatus";
            ModelName = "RoomStatus";
            EntryFormType = typeof(RoomStatusActivity);
        }
    }
}
