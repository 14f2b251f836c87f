/*
 * Main screen built on BaseMainActivity. It shows the toolbar once the base controls are set up
 * and opens UserProfileActivity when the user profile is requested. On every resume it calls the
 * static InvoiceActivity.LoadDataAction callback when one is set.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;

namespace SolmeVik.InvoiceMobile
{
    [Activity(Label = "@string/app_name"
        , Theme = "@style/AppTheme.NoActionBar"
        , ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : BaseMainActivity
    {
        /// <summary>
        /// Хэрэглэгчийн профайлруу үсрэн орох
        /// </summary>
        public override void ShowUserProfile()
        {
            // Starts the profile screen before handing control to the base implementation.
            ActivityUtils.StartActivity<UserProfileActivity>(this);
            base.ShowUserProfile();
        }

        /// <summary>
        /// Controls initializiong
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();
            toolbar.Visibility = ViewStates.Visible;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The callback is static and may be null, so it runs only when some code has assigned
            // it.
            if (InvoiceActivity.LoadDataAction != null)
                InvoiceActivity.LoadDataAction();
        }
    }
}
