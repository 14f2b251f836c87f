/*
 * Declares the room Android screen. Its constructor only sets values inherited from
 * BaseInfoActivity: activity id, layout name "Room", model name, and Room as the entity type.
 */
using Android.App;
using Android.Content;
using Android.OS;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Өрөө", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class RoomActivity : BaseInfoActivity
    {
        public RoomActivity() : base()
        {
            ActivityId = "Room";
            LayoutName = "Room";
            ModelName = "Room";
            ModelType = typeof(Room);
        }
    }
}
