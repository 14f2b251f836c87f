/*
 * Declares an Android activity that only sets its layout name to lundary and handles keyboard,
 * orientation and screen-size changes itself.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.UI;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Цэврэлэгээ", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LundaryActivity : BaseAppCompatActivity
    {
        public LundaryActivity()
        {
            LayoutName = "lundary";
        }
    }
}
