/*
 * Lets the user change their password: on Save, the current, new and repeated password texts go
 * unchanged to AuthenticationLogic.ChangePassword.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.BusinessLogic;
using System;

namespace SolmeVik.Droid.UI
{
    /// <summary>
    /// The activity handles these configuration changes itself instead of being recreated, so the
    /// typed fields survive rotation or the keyboard being hidden.
    /// </summary>
    [Activity(Label = "Түлхүүр үг өөрчлөх", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class UserChangePassword : BaseAppCompatActivity
    {
        public UserChangePassword() : base()
        {
            LayoutName = "ui_user_changepass";
        }

        #region Variables

        SmartEditText txtCurrentPassword, txtPassword, txtPasswordRe;

        #endregion

        public override void InitControls()
        {
            base.InitControls();

            txtCurrentPassword = ResourcesUtils.FindViewById<SmartEditText>(this, "txtCurrentPassword");
            txtPassword = ResourcesUtils.FindViewById<SmartEditText>(this, "txtPassword");
            txtPasswordRe = ResourcesUtils.FindViewById<SmartEditText>(this, "txtPasswordRe");
            SmartButton btnSave = ResourcesUtils.FindViewById<SmartButton>(this, "btnSave");
            // Any exception from the change, including one raised for the entered values, is
            // reported through ShowError; on success nothing is shown and the activity stays open.
            btnSave.Click += async (sender, e) =>
            {
                try
                {
                    using (AuthenticationLogic authenticationLogic = new AuthenticationLogic())
                        await authenticationLogic.ChangePassword(txtCurrentPassword.Text, txtPassword.Text, txtPasswordRe.Text);
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                }
            };
        }
    }
}
