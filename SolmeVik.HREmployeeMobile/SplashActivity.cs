using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common.Enums;

namespace SolmeVik.HREmployeeMobile
{
    /// <summary>
    /// MainLauncher makes this the entry screen. NoHistory removes it from the back stack once the
    /// login screen starts, so Back from login does not return here.
    /// </summary>
    [Activity(Name = "mn.solmevik.hrmobile.SplashActivity", Label = "@string/app_name", Theme = "@style/AppTheme.Splash", MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Мэдэгдлээр нээгдэх цонх ("Assembly;Class"), үндсэн цонх нээнэ
        /// </summary>
        public static string NotificationLinkSource { get; set; }

        /// <summary>
        /// Runs on every resume, not only on first launch. The permission registration, the startup
        /// and the login launch all repeat each time.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();

            ActivityUtils.ManifestPermissions.Add("android.permission.READ_PHONE_STATE");
            ActivityUtils.ManifestPermissions.Add("android.permission.WRITE_EXTERNAL_STORAGE");

            // The property is static, so it keeps a link from an earlier launch unless this intent
            // carries androidLink.
            if (Intent.HasExtra("androidLink"))
            {
                NotificationLinkSource = Intent.GetStringExtra("androidLink");
            }

            await ApplicationController.StartApplicationAsync(new ApplicationConfig
            {
                DevelopmentType = DevelopmentType.Softwarehouse,
                ApplicationName = "HREmployeeMobile",
                ProductName = "HREmployeeMobile"
            }, new Dictionary<string, Type>
            {
                { "Login", typeof(LoginActivity) },
                { "Main", typeof(MainActivity) },
            }, null);

            // Runs only after startup completes. If StartApplicationAsync throws, login is never
            // opened.
            StartActivity(new Intent(Application.Context, typeof(LoginActivity)));
        }
    }
}
