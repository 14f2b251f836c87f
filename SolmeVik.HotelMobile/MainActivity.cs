/*
 * Main screen that opens the user profile, passing the company name as a parameter.
 */
using SolmeVik.Droid.UI;
using Android.App;
using Android.Content.PM;
using SolmeVik.HotelMobile.Entity;
using System.Collections.Generic;
using SolmeVik.Droid.Core;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class MainActivity : BaseMainActivity
    {
        public override void ShowUserProfile()
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // Company never returns null; when none was loaded, Name is whatever a new Company
            // holds.
            param.Add("CompanyName", HotelMobileApplicationController.Company.Name);
            ActivityUtils.StartActivity<UserProfileActivity>(this, param);
        }
      
    }

}
