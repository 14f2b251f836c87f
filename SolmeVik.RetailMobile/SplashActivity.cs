/*
 * Launcher activity that runs its setup on every resume. It adds two permissions, sets the brand
 * color, starts the application framework with this app's configuration and activity map, and then
 * opens LoginActivity. Because NoHistory is set, the splash screen is not kept on the back stack
 * once the login screen opens.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using Android.Graphics;
using Android.Widget;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common.Enums;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.Droid.Core;


namespace SolmeVik.RetailMobile
{
    /// <summary>
    /// ConfigurationChanges makes the activity handle keyboard, orientation and screen size changes
    /// itself instead of being recreated.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.Splash", MainLauncher = true, NoHistory = true, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class SplashActivity : BaseAppCompatActivity
    {
        protected override async void OnResume()
        {
            base.OnResume();

            // Both permissions are added to ActivityUtils.ManifestPermissions before
            // StartApplicationAsync runs.
            ActivityUtils.ManifestPermissions.Add(global::Android.Manifest.Permission.ReadPhoneState);
            ActivityUtils.ManifestPermissions.Add(global::Android.Manifest.Permission.WriteExternalStorage);

            ControlUtils.BrandColor = Color.Rgb(229, 102, 255);

            // Maps the names "Login" and "Main" to activity types, and this map is passed to
            // StartApplicationAsync.
            var _activities = new Dictionary<string, System.Type>
            {
                { "Login", typeof(LoginActivity) },
                { "Main", typeof(MainActivity) },
            };

            await ApplicationController.StartApplicationAsync(new ApplicationConfig
            {
                DevelopmentType = DevelopmentType.Softwarehouse,
                ApplicationName = "RetailMobile",
                ProductName = "RetailMobile",

            }, _activities, null);

            // This line runs only after the awaited StartApplicationAsync has completed.
            StartActivity(new Intent(Application.Context, typeof(LoginActivity)));
        }
    }
}
