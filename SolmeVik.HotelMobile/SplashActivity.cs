using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.HotelMobile
{
    /// <summary>
    /// MainLauncher makes this the entry screen. NoHistory keeps it off the back stack, so pressing
    /// Back on the login screen does not return here.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.Splash", MainLauncher = true, NoHistory = true, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SplashActivity : BaseAppCompatActivity
    {
        protected override async void OnResume()
        {
            base.OnResume();
            // LoginActivity is started only after this await completes, so the name-to-activity
            // map is passed in before login opens.
            await ApplicationController.StartApplicationAsync(
                new ApplicationConfig()
                {
                    ApplicationName = "HotelMobile",
                    ProductName = "HotelMobile"
                },
                new Dictionary<string, Type>() {
                    { "Login", typeof(LoginActivity) },
                    { "Main", typeof(MainActivity) },
                },
                null);
            StartActivity(new Intent(Application.Context, typeof(LoginActivity)));
        }
    }
}
