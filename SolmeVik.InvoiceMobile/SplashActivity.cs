/*
 * Acts as the launcher screen: portrait only and kept out of the back stack. On resume it
 * registers the runtime permissions the app asks for and sets the brand colour. It then maps the
 * "Login" and "Main" names to their activity types and awaits the application controller's startup
 * in development mode. After that it stores login connection details and opens `LoginActivity`.
 * Any exception along the way is shown as an error instead of navigating.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common.Enums;
using SolmeVik.FENVOTRO.Droid.Utils;
using System;
using System.Collections.Generic;

namespace SolmeVik.InvoiceMobile
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.Splash", MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : BaseAppCompatActivity
    {
        #region Override Methods

        /// <summary>
        /// This override only defers to the base behaviour.
        /// </summary>
        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
        }

        /// <summary>
        /// The work runs on resume rather than on creation, so it happens each time this screen
        /// comes to the foreground.
        /// </summary>
        protected async override void OnResume()
        {
            base.OnResume();
            try
            {
                // The permissions are added to a shared list before startup, so they are in place
                // when `StartApplicationAsync` runs.
                ActivityUtils.ManifestPermissions.Add("android.permission.READ_PHONE_STATE");
                ActivityUtils.ManifestPermissions.Add("android.permission.WRITE_EXTERNAL_STORAGE");
                ActivityUtils.ManifestPermissions.Add("android.permission.ACCESS_COARSE_LOCATION");
                ActivityUtils.ManifestPermissions.Add("android.permission.ACCESS_FINE_LOCATION");

                ControlUtils.BrandColor = Color.Rgb(51, 204, 102);
                Dictionary<string, Type> activities = new Dictionary<string, Type>();
                activities.Add("Login", typeof(LoginActivity));
                activities.Add("Main", typeof(MainActivity));

                // Startup is awaited so that the login details and navigation below happen only
                // after it completes.
                await ApplicationController.StartApplicationAsync(new ApplicationConfig()
                {
                    DevelopmentType = DevelopmentType.Development,
                    ApplicationName = "InvoiceMobile",
                    ProductName = "InvoiceMobile"
                }, activities, null);

                ApplicationUtils.SetLoginInfo("SolmeVik", "SmartInvoice", serverAddress: "192.168.157.178", serverPort: 8058, proServerAdd: "203.0.113.10");

                // `NoHistory` removes this activity once the login screen opens, so going back
                // does not return here.
                StartActivity(new Intent(Android.App.Application.Context, typeof(LoginActivity)));
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        #endregion
    }
}
