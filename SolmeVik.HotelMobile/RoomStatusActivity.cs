/*
 * Declares the room status entry form entirely through its base info activity. The constructor
 * sets the activity id and model name to RoomStatus, and the model type to the RoomStatus entity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Common;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.HotelMobile.Entity;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Өрөөний төлөв", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class RoomStatusActivity : BaseInfoActivity
    {
        public RoomStatusActivity()
        {
            ActivityId = "RoomStatus";
            ModelName = "RoomStatus";
            ModelType = typeof(RoomStatus);
        }
    }
}
