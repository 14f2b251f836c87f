using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.Droid.UI
{
    /// <summary>
    /// Нэвтрэх цонх: холболт сонгох, хэрэглэгчийн нэр, нууц үгээр нэвтрэх
    /// </summary>
    public class BaseLoginActivity : BaseAppCompatActivity
    {
        #region Controls

        /// <summary>
        /// Controls are looked up by name in InitControls, so a derived layout must use the same
        /// ids.
        /// </summary>
        protected EditText txtUser;
        protected EditText txtPassword;
        protected View btnLogin;
        protected View btnConnectionInfo;
        protected ImageView imgLogo;
        protected View txtLoginWithPassword;
        protected TextView txtCompanyName;

        #endregion

        public BaseLoginActivity()
        {
            LayoutName = "ui_login";
        }

        public bool UseBiometric { get; set; }

        public bool IsAskUserAgreement { get; set; }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                txtUser = this.FindViewById<EditText>("txtUser");
                txtPassword = this.FindViewById<EditText>("txtPassword");
                btnLogin = this.FindViewById<View>("btnLogin");
                btnConnectionInfo = this.FindViewById<View>("btnConnectionInfo");
                imgLogo = this.FindViewById<ImageView>("imgLogo");
                txtLoginWithPassword = this.FindViewById<View>("txtLoginWithPassword");
                txtCompanyName = this.FindViewById<TextView>("txtCompanyName");

                // Prefills the last user saved by AfterSignIn.
                txtUser.Text = ApplicationUtils.GetLocalConfig("LoggedUserId", string.Empty);
                btnLogin.Click += btnLogin_Click;
                btnConnectionInfo.Click += btnConnectionInfo_Click;

                ShowConnectionInfo();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Нэвтэрсний дараа: үндсэн цонхыг нээнэ
        /// </summary>
        protected internal virtual void OnAfterLogin(object additionalObject)
        {
            //BaseSplashActivity.SkipLogin үндсэн цонхыг өөрөө нээнэ
            if (Intent == null)
                return;

            ActivityUtils.StartActivity(ApplicationController.Types["Main"], this, null);
            Finish();
        }

        public virtual void ShowLoginException(Exception ex)
        {
            // A version mismatch offers an upgrade. License problems are warnings, not errors.
            if (ex is LicenseException)
                UserInterfaceUtils.ShowWarning(this, ex.Message, "Лиценз");
            else if (ex is SystemVersionException)
                UserInterfaceUtils.ShowQuestion(this, ex.Message + "\nШинэ хувилбар суулгах уу?", "Анхааруулга", MobileUtils.UpgradeApp);
            else
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
        }

        private async void btnLogin_Click(object sender, EventArgs e)
        {
            // Blocks a second tap while a login is running. The flag is cleared in finally.
            if (ActionInProgress)
                return;

            if (string.IsNullOrWhiteSpace(txtUser.Text))
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Хэрэглэгчийн нэрээ оруулна уу!", "Анхааруулга");
                return;
            }

            // Login needs a selected connection with a server. The connection dialog sets it.
            if (ApplicationController.DbConnectionInfo == null || string.IsNullOrEmpty(ApplicationController.DbConnectionInfo.Server))
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Холболтын тохиргоог сонгоно уу!", "Анхааруулга");
                return;
            }

            ActionInProgress = true;
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                //Лицензийн шалгалт үндсэн цонх нээгдэхээс өмнө хариулж болно
                MobileUtils.LogOut = BaseMainActivity.RequestLogOut;

                string warning;
                using (AuthenticationLogic authenticationLogic = new AuthenticationLogic())
                    warning = await authenticationLogic.Login(new User { Id = txtUser.Text.Trim(), Password = txtPassword.Text });

                AfterSignIn(warning);
            }
            catch (Exception ex)
            {
                // The success path closes the loading view in AfterSignIn. Only the failure path
                // closes it here.
                UserInterfaceUtils.CloseLoading();
                ShowLoginException(ex);
            }
            finally
            {
                ActionInProgress = false;
            }
        }

        /// <summary>
        /// Серверт нэвтэрсний дараа: нэвтэрсэн мэдээллийг хадгалж, үндсэн цонхыг нээнэ
        /// </summary>
        public void AfterSignIn(string warning)
        {
            // These values must be saved before OnAfterLogin opens the main window.
            ApplicationUtils.SaveLocalConfig("LoggedUserId", ApplicationController.CurrentUser.Id);
            ApplicationUtils.SaveLocalConfig("IsLoggedOut", "N");
            ApplicationUtils.SaveLocalConfig("UserInfoKey", ServiceProxy.UserInfoKey);
            SaveLocalSession();

            UserInterfaceUtils.CloseLoading();
            if (!string.IsNullOrEmpty(warning))
                UserInterfaceUtils.ShowNotificationWarning(this, warning, "Анхааруулга");

            OnAfterLogin(ApplicationController.AdditionalModel);
        }

        /// <summary>
        /// Нэвтэрсэн мэдээллийг утсанд хадгална (BaseSplashActivity.SkipLogin уншина)
        /// </summary>
        private void SaveLocalSession()
        {
            LocalDB localdb = new LocalDB();
            localdb.CreateDatabase();
            // Old defaults are cleared before the insert so each login replaces the stored
            // session. Null lists are stored as empty.
            localdb.DeleteAllDefaults();
            localdb.InsertAll(new List<User> { ApplicationController.CurrentUser });
            localdb.InsertAll(ApplicationController.Menus ?? new List<Menu>());
            localdb.InsertAll(ApplicationController.Permissions ?? new List<MenuPermission>());
            localdb.InsertAll(ApplicationController.Configurations ?? new List<Configuration>());
            localdb.InsertAll(ApplicationController.Constants ?? new List<Constant>());
            localdb.InsertAll(ApplicationController.CodeEditConfig ?? new List<CodeEditConfig>());
        }

        private void btnConnectionInfo_Click(object sender, EventArgs e)
        {
            try
            {
                ConnectionListDialog dialog = new ConnectionListDialog(this);
                // Shows the company of whatever connection was chosen when the dialog closes.
                dialog.Closed += (s, args) => ShowConnectionInfo();
                dialog.Show();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void ShowConnectionInfo()
        {
            if (txtCompanyName != null)
                txtCompanyName.Text = ApplicationController.CurrentConnectionInfo?.ConnectionCompanyName;
        }
    }
}
