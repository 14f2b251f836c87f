/*
 * Main screen that adds a "RefreshInfo" menu entry handled locally and passes every other menu to
 * the base activity, showing a loading indicator around the work and an error message if it
 * throws. The user-profile action opens UserProfileActivity with the company name taken from the
 * application controller.
 */
using Android.App;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Common;
using System;
using System.Collections.Generic;

namespace SolmeVik.RestaurantPOSMobile
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class MainActivity : BaseMainActivity
    {
        public override void ShowUserProfile()
        {
            // Company never returns null, so when no company can be parsed this passes the Name of
            // an empty Company instead of failing.
            ActivityUtils.StartActivity<UserProfileActivity>(this, new Dictionary<string, object> { { "CompanyName", RestaurantPOSMobileApplicationController.Company.Name } });
        }

        protected override void ShowMenuActivity(Menu menu)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // Only this id is handled here; any other menu falls through to the base
                // implementation.
                if (menu.Id == "RefreshInfo")
                {
                    RestaurantPOSDroidUtils.RefreshInfo();
                    UserInterfaceUtils.ShowNotificationInfo(this, "Лавлах амжилттай сэргээгдлээ", "Амжилттай.");
                }
                else
                {
                    base.ShowMenuActivity(menu);
                }
                // Reached only when no exception occurred; a failure goes straight to the catch,
                // which reports it with ShowError.
                UserInterfaceUtils.CloseLoading();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
