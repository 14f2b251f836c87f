/*
 * Login screen that runs after the base login flow finishes. It loads the saved store and POS ids
 * from the app's default shared preferences into GeneralConfiguration and copies the tax settings
 * into BillUtils, so later billing and catalog loading can use them.
 */
using Android.App;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.POS;
using SolmeVik.RetailMobile.BusinessLogic;
using static Android.Preferences.PreferenceManager;

namespace SolmeVik.RetailMobile
{
    /// <summary>
    /// NoHistory keeps this screen out of the back stack once the user leaves it.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoBar", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden, NoHistory = true)]
    public class LoginActivity : BaseLoginActivity
    {
        public LocalDatabase databaseLogic = new LocalDatabase();

        protected override void OnAfterLogin(object additionalObject)
        {
            base.OnAfterLogin(additionalObject);

            long storePkId = 0;
            var sharedPrefs = GetDefaultSharedPreferences(this);
            // A missing key yields 0, which makes GetPOSInfo return early and CheckConfiguration
            // show its warning.
            storePkId = sharedPrefs.GetLong("StorePkId", 0);
            GeneralConfiguration.RetailPkId = storePkId;

            long posPkId = 0;
            posPkId = sharedPrefs.GetLong("POSPkId", 0);
            GeneralConfiguration.POSPkId = posPkId;

            BillUtils.IsCityTaxPayer = GeneralConfiguration.IsCityTaxPayer == EntityValue.YES;
            BillUtils.IsVatPayer = GeneralConfiguration.IsVatPayer == EntityValue.YES;
            BillUtils.ItemTaxCalcMethod = GeneralConfiguration.ItemTaxMethod;
            BillUtils.VatPercent = GeneralConfiguration.VatPercent;
            BillUtils.CityTaxPercent = GeneralConfiguration.CityTaxPercent;
            // Set after the tax fields, so the flag turns true only once all of them are copied.
            BillUtils.IsConfigLoaded = true;
        }
    }
}
