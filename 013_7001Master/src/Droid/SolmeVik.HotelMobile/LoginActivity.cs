using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using Android.OS;
using System.Timers;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoBar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize, NoHistory = true)]
    public class LoginActivity : BaseLoginActivity
    {
        public LoginActivity()
        {
            UseBiometric = true;
        }
        public override void InitControls()
        {
            base.InitControls();
            imgLogo.SetImageResource(ResourcesUtils.GetAppLogoIdentifier(this));
        }
    }
}
