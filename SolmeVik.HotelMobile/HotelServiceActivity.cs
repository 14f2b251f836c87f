/*
 * Declares the room-service Android screen. Its constructor only fills settings inherited from
 * BaseInfoActivity: activity id, layout name, model name, and HotelService as the entity type.
 */
using Android.App;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Өрөөний үйлчилгээ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class HotelServiceActivity : BaseInfoActivity
    {
        public HotelServiceActivity() : base()
        {
            ActivityId = "HotelService";
            LayoutName = "hotelservice";
            ModelName = "HotelService";
            ModelType = typeof(HotelService);
        }
    }
}
