/*
 * Opens the app's store details page so the user can update it, building a view intent for a web
 * address that contains the package name and starting it from the application context.
 */
using SolmeVik.FENVOTRO.Utils;
using System;

namespace SolmeVik.Droid.Core.Services
{
    public class MobileService : IMobileService
    {
        public void UpgradeApp()
        {
            var intent = ActivityUtils.AppContext.PackageManager.GetLaunchIntentForPackage(MobileUtils.PackageName);
            intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
            intent.SetData(Android.Net.Uri.Parse(string.Format("https://play.google.com/store/apps/details?id={0}", MobileUtils.PackageName)));
            // NewTask is required because the activity is started from the application context
            // rather than from an activity.
            intent.SetFlags(Android.Content.ActivityFlags.NewTask);
            ActivityUtils.AppContext.StartActivity(intent);
        }
    }
}
