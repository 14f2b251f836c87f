/*
 * Configures the shared info screen for MiniBar records; the constructor gives it an activity id,
 * the minibar layout name and the MiniBar model type.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.Droid.UI;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Минибар", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class MiniBarActivity : BaseInfoActivity
    {
        public MiniBarActivity()
        {
            ActivityId = "MiniBar";
            LayoutName = "minibar";
            ModelName = "MiniBar";
            ModelType = typeof(MiniBar);
        }
    }
}
