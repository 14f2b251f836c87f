/*
 * Main screen that, on load, restores the printer and sale settings from the app's default shared
 * preferences into the static Tools fields. It then starts loading the store and POS catalog
 * through RetailMobileUtils.GetPOSInfo. A loading indicator wraps the work, and any exception
 * thrown synchronously is shown as an error.
 */
using Android.App;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.POS;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using System;
using static Android.Preferences.PreferenceManager;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class MainActivity : BaseMainActivity
    {
        public override void ShowUserProfile()
        {
            ActivityUtils.StartActivity<UserProfileActivity>(this);
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            LoadData();
        }

        protected override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                var sharedPrefs = GetDefaultSharedPreferences(this);

                // Defaults apply when a key is absent: empty printer names, one copy, one feed
                // line, both flags off, and design id 0, which makes PrintDocument show its
                // missing-design warning.
                Tools.PrinterModel = sharedPrefs.GetString("PrinterModel", string.Empty);
                Tools.Printer = sharedPrefs.GetString("Printer", string.Empty);
                Tools.PrintCount = sharedPrefs.GetInt("PrintCount", 1);
                Tools.NextRowCount = sharedPrefs.GetInt("NextRowCount", 1);
                Tools.SaleBillDesignPkId = sharedPrefs.GetLong("SaleBillDesignPkId", 0);
                Tools.UseCustomer = sharedPrefs.GetBoolean("UseCustomer", false);
                Tools.UseSeller = sharedPrefs.GetBoolean("UseSeller", false);
                Tools.LastGetPOSInfoDate = sharedPrefs.GetString("LastGetPOSInfoDate", string.Empty);
                Tools.LastGetBillDesignDate = sharedPrefs.GetString("LastGetBillDesignDate", string.Empty);

                // GetPOSInfo is async void, so this call returns at its first await. The finally
                // block may close the loading indicator before the catalog is read, and errors
                // raised after that point never reach this catch.
                RetailMobileUtils.GetPOSInfo();
            }
            catch (Exception exception)
            {
                UserInterfaceUtils.ShowError(this, exception);
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
