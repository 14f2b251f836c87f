/*
 * Login screen for the POS app, kept out of the back stack by NoHistory; its after-login hook
 * refreshes the app's cached info before running the base login continuation.
 */
using Android.App;
using SolmeVik.Droid.UI;

namespace SolmeVik.RestaurantPOSMobile
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden, NoHistory = true)]
    public class LoginActivity : BaseLoginActivity
    {
        protected override void OnAfterLogin(object additionalObject)
        {
            // Refreshing runs before the base call, so the cached info is already updated when the
            // base continuation runs.
            RestaurantPOSDroidUtils.RefreshInfo();
            base.OnAfterLogin(additionalObject);
        }
    }
}
