/*
 * Login screen built on a shared base login activity, with biometric login and a user agreement
 * prompt turned on. Once its controls are set up it watches network connectivity. When a
 * connection is reported it reads the "MobileUseSmsAPI" setting from the server, and it shows the
 * sign-up and password-recovery links only if that setting is "Y". After a successful login it
 * reads the company record from the extra login data and stores it as the current organization.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Core.Services;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Controls;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.InvoiceMobile
{
    /// <summary>
    /// NoHistory keeps this screen out of the back stack once the user leaves it, and the listed
    /// configuration changes are handled without recreating the activity.
    /// </summary>
    [Activity(Label = "@string/app_name"
        , NoHistory = true
        , Theme = "@style/AppTheme.NoBar"
        , ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LoginActivity : BaseLoginActivity
    {
        private SmartTextView signupButton;
        private SmartTextView resetPasswordButton;
        private ConnectionStateMonitor connectionStatusMonitor;
        /// <summary>
        /// Raw value of the server setting; only the exact string "Y" reveals the extra links.
        /// </summary>
        private string isShowRegistration;

        public const string TAG = "MainActivity";

        public LoginActivity() : base()
        {
            this.UseBiometric = true;
            this.IsAskUserAgreement = true;
            ActivityId = "LoginActivity";
            LayoutName = "ui_login";
        }

        public override void InitControls()
        {
            signupButton = FindViewById<SmartTextView>(Resource.Id.signupButton);
            resetPasswordButton = FindViewById<SmartTextView>(Resource.Id.resetPasswordButton);

            signupButton.Click += SignupButton_Click;
            resetPasswordButton.Click += ResetPasswordButton_Click;

            // Base initialization runs after the two links are wired and before btnConnectionInfo
            // is used.
            base.InitControls();

            btnConnectionInfo.Visibility = ViewStates.Visible;

            connectionStatusMonitor = new ConnectionStateMonitor();
            connectionStatusMonitor.Enable();
            // The handler can fire each time connectivity becomes available, so the setting may be
            // fetched more than once.
            connectionStatusMonitor.ConnectionStatusAvailable += ConnectionStatusMonitor_ConnectionStatusAvailable;
        }

        private void ConnectionStatusMonitor_ConnectionStatusAvailable(object sender, EventArgs e)
        {
            try
            {
                using (var businessLogic = new InvoiceMobileBusinessLogic())
                {
                    // The setting is fetched off the UI thread, and view changes and the closing
                    // of the loading indicator go back through RunOnUiThread.
                    AsyncUtils.RunAsync(async () =>
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        var result = await businessLogic.GetMainConfig("MobileUseSmsAPI");
                        isShowRegistration = result;

                        RunOnUiThread(() =>
                        {
                            // Any other value, null included, leaves both links as the layout
                            // defines them.
                            if (isShowRegistration == "Y")
                            {
                                signupButton.Visibility = ViewStates.Visible;
                                resetPasswordButton.Visibility = ViewStates.Visible;
                            }
                            UserInterfaceUtils.CloseLoading();
                        });
                    });
                }

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override void OnAfterLogin(object additionalObject)
        {
            base.OnAfterLogin(additionalObject);

            try
            {
                // Appending string.Empty turns a null additionalObject into "". Deserializing that
                // yields null, so the warning is shown instead of an exception being thrown.
                var organization = JsonConvert.DeserializeObject<Organization>(additionalObject?.ToString() + string.Empty);
                if (organization != null)
                    InvoiceUtils.CurrentOrganization = organization;
                else
                    UserInterfaceUtils.ShowWarning(this, "Компаны мэдээлэл олдсонгүй!", "Анхааруулга");

                var db = ApplicationController.CurrentConnectionInfo.Database;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void ResetPasswordButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the recovery screen with no extra data; any failure to start it is shown
                // as an error.
                ActivityUtils.StartActivity<RecoveryPasswordActivity>(this, null);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void SignupButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the sign-up screen with no extra data; any failure to start it is shown as
                // an error.
                ActivityUtils.StartActivity<SignupTabViewActivity>(this, null);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
