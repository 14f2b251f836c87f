/*
 * Extends the shared login screen with biometric login, a user agreement prompt, a password reset
 * link and HR-specific handling after login and on failure. The reset link opens the reset screen
 * with the typed user id and is shown only while the password-login option is hidden. After a
 * successful login the screen parses the extra login data and subscribes to push messages for the
 * current database. A login error mentioning an invalid device shows a dialog with the device's
 * hardware id, which the user can copy.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Activities;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using Android.Gms.Extensions;
using Android.Graphics;
using Android.Graphics.Drawables;
using Firebase.Messaging;
using SolmeVik.HREmployeeMobile.BusinessLogic;

namespace SolmeVik.HREmployeeMobile
{
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme.NoBar",
        MainLauncher = false,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class LoginActivity : BaseLoginActivity
    {
        public LoginActivity()
        {
            this.UseBiometric = true;
            this.IsAskUserAgreement = true;
        }

        private SmartTextView txtResetPassword;

        public override void InitControls()
        {
            try
            {
                base.InitControls();
                txtResetPassword = ResourcesUtils.FindViewById<SmartTextView>(this, "txtResetPassword");
                // Visibility is re-evaluated on each layout change of the password-login option,
                // so the reset link follows whatever state the base screen sets.
                txtLoginWithPassword.LayoutChange += TxtLoginWithPassword_LayoutChange;

                txtResetPassword.Click += delegate
                {
                    // The user id is read from the user field at the moment the link is tapped,
                    // and it may be empty.
                    ActivityUtils.StartActivity<PasswordResetActivity>(this, new Dictionary<string, object>
                        {
                            { "UserId", txtUser.Text }
                        });
                };
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void TxtLoginWithPassword_LayoutChange(object sender, View.LayoutChangeEventArgs e)
        {
            if (txtLoginWithPassword.Visibility == ViewStates.Visible)
            {
                txtResetPassword.Visibility = ViewStates.Gone;
            }
            else
            {
                txtResetPassword.Visibility = ViewStates.Visible;
            }
        }

        protected override void OnAfterLogin(object additionalObject)
        {
            base.OnAfterLogin(additionalObject);
            // Refreshes the HR data from the application controller's additional model after each
            // successful login.
            HREmployeeMobileApplicationController.Init();
            string databaseName = ApplicationController.CurrentConnectionInfo.Database;
            if (!string.IsNullOrEmpty(databaseName))
            {
                // The subscription runs in the background, so login does not wait for it. The
                // topic is the upper-cased database name, for example "hrdb" becomes "HRDB". No
                // subscription is made for a null or empty name.
                AsyncUtils.RunAsync(async () =>
                {
                    await FirebaseMessaging.Instance.SubscribeToTopic(databaseName.ToUpper());
                });
            }
        }

        public override void ShowLoginException(Exception ex)
        {
            // The device case is detected only by this text in the message, and any other error
            // goes to the base handler.
            if (ex.Message.Contains("Invalid Device"))
            {
                ShowDeviceWarningDialog();
            }
            else
            {
                base.ShowLoginException(ex);
            }
        }

        private void ShowDeviceWarningDialog()
        {
            Dialog dialogWarning = new Dialog(this);
            dialogWarning.SetContentView(Resource.Layout.device_warning_dialog);
            var txtHardwareId = (SmartTextView)dialogWarning.FindViewById(Resource.Id.txtHardwareId);
            var btnCopy = (SmartImageButton)dialogWarning.FindViewById(Resource.Id.btnCopy);
            var btnOk = (Button)dialogWarning.FindViewById(Resource.Id.btnOk);

            // The hardware id is shown in the dialog so the user can copy it with the copy button.
            txtHardwareId.Text = MobileUtils.GetHardwareId();

            btnOk.Click += (a, b) =>
            {
                dialogWarning.Dismiss();
            };
            btnCopy.Click += (a, b) =>
            {
                var clipboard = GetSystemService(Context.ClipboardService) as ClipboardManager;
                var clip = ClipData.NewPlainText("Төхөөрөмжийн код", txtHardwareId.Text);
                // Replaces whatever was on the clipboard with the hardware id as plain text.
                clipboard.PrimaryClip = clip;
                UserInterfaceUtils.ShowNotificationInfo(this, "Төхөөрөмжийн код хуулагдлаа", "Амжилттай.");
            };
            dialogWarning.Window.SetSoftInputMode(SoftInput.AdjustResize);
            // -1 and -2 are Android's match-parent and wrap-content sizes, so the dialog spans the
            // width and fits its content height. The transparent drawable removes the default
            // window background.
            dialogWarning.Window.SetLayout(-1, -2);
            dialogWarning.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            dialogWarning.Show();
        }

    }
}
