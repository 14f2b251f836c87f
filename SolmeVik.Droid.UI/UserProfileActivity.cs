/*
 * Shows the signed-in user's profile and the current connection details, filling each view from
 * ApplicationController state when controls are initialised, and opens the password change screen
 * from a button. Every view is looked up by resource name and skipped if the layout lacks it, so a
 * layout may leave out any of these fields without causing a failure.
 */
using SolmeVik.FENVOTRO.Application;
using System;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using Android.OS;
using Android.Content;

namespace SolmeVik.Droid.UI
{
    [Activity(Label = "Хэрэглэгчийн мэдээлэл", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class UserProfileActivity : BaseAppCompatActivity
    {
        public UserProfileActivity() : base()
        {
            // The layout is chosen by resource name rather than by a compiled resource id.
            LayoutName = "ui_user_profile";
        }

        public override void InitControls()
        {
            base.InitControls();

            // The plain app logo is used only when the user has no picture, while the rounded view
            // below shows the Base64 picture, so at most one of the two receives an image.
            ImageView logo = ResourcesUtils.FindViewById<ImageView>(this, "imgLogo");
            if (logo != null && ApplicationController.CurrentUser.Picture == null)
                logo.SetImageResource(ResourcesUtils.GetAppLogoIdentifier(this));

            ImageView roundedimaView = ResourcesUtils.FindViewById<ImageView>(this, "roundedimag");
            if (roundedimaView != null && ApplicationController.CurrentUser.Picture != null)
                roundedimaView.SetImageBitmap(ResourcesUtils.Base64ToBitmap(ApplicationController.CurrentUser.Picture));

             // The user Id is shown unchanged; txtUser and txtUserName below both receive Name, so
             // a layout may use either id.
             TextView txtUserId = ResourcesUtils.FindViewById<TextView>(this, "txtUserId");
            if (txtUserId != null)
                txtUserId.Text = ApplicationController.CurrentUser.Id;

            TextView txtUser = ResourcesUtils.FindViewById<TextView>(this, "txtUser");
            if (txtUser != null)
                txtUser.Text = ApplicationController.CurrentUser.Name;

             TextView txtUserName = ResourcesUtils.FindViewById<TextView>(this, "txtUserName");
            if (txtUserName != null)
                txtUserName.Text = ApplicationController.CurrentUser.Name;

            // A company name passed in the Intent extra "CompanyName" takes precedence; a null or
            // empty extra falls back to the name stored in the current connection info. The extra
            // is read twice, once to test it and once to assign it.
            TextView txtConnectionCompanyName = ResourcesUtils.FindViewById<TextView>(this, "txtConnectionCompanyName");
            if (txtConnectionCompanyName != null && !string.IsNullOrEmpty(IntentExtension.GetObject<string>(Intent, "CompanyName")))
                txtConnectionCompanyName.Text = IntentExtension.GetObject<string>(Intent, "CompanyName");
            else if (txtConnectionCompanyName != null)
                txtConnectionCompanyName.Text = ApplicationController.CurrentConnectionInfo.ConnectionCompanyName;

            // Database server, application server and database name come straight from the current
            // connection, with no fallback.
            TextView txtDbServer = ResourcesUtils.FindViewById<TextView>(this, "txtDbServer");
            if (txtDbServer != null)
                txtDbServer.Text = ApplicationController.CurrentConnectionInfo.DbServer;

            TextView txtAppServer = ResourcesUtils.FindViewById<TextView>(this, "txtAppServer");
            if (txtAppServer != null)
                txtAppServer.Text = ApplicationController.CurrentConnectionInfo.ApplicationServer;

            TextView txtDbName = ResourcesUtils.FindViewById<TextView>(this, "txtDbName");
            if (txtDbName != null)
                txtDbName.Text = ApplicationController.CurrentConnectionInfo.Database;


            // The handler is attached only if the layout contains the button; otherwise this
            // screen offers no way to reach the password change screen.
            SmartButton btnChangePass = ResourcesUtils.FindViewById<SmartButton>(this, "btnChangePass");
            if (btnChangePass != null)
                btnChangePass.Click += btnChangePass_Click;
        }

        /// <summary>
        /// Starts UserChangePassword without passing any extras.
        /// </summary>
        void btnChangePass_Click(object sender, EventArgs e)
        {
            this.StartActivity<UserChangePassword>();
        }
    }
}
