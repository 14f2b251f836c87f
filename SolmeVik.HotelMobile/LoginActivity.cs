/*
 * Login screen that turns on biometric sign-in, shows the app logo and, after login, copies the
 * tax settings into BillUtils before the base class continues.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.POS;
using Android.OS;
using System.Timers;

namespace SolmeVik.HotelMobile
{
    /// <summary>
    /// NoHistory keeps this screen out of the back stack, and the listed configuration changes do
    /// not recreate it.
    /// </summary>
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

        protected override void OnAfterLogin(object additionalObject)
        {
            // Any value other than EntityValue.YES, including a missing one, counts as no.
            BillUtils.IsVatPayer = GeneralConfiguration.IsVatPayer == EntityValue.YES;
            BillUtils.IsCityTaxPayer = GeneralConfiguration.IsCityTaxPayer == EntityValue.YES;
            BillUtils.ItemTaxCalcMethod = ApplicationUtils.GetConfigurationValue("ItemTaxMethod");
            BillUtils.VatPercent = GeneralConfiguration.VatPercent;
            BillUtils.CityTaxPercent = GeneralConfiguration.CityTaxPercent;
            // Marked loaded only after every tax value is assigned, and before base.OnAfterLogin
            // runs.
            BillUtils.IsConfigLoaded = true;
            base.OnAfterLogin(additionalObject);
        }
    }
}
