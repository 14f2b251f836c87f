/*
 * Shows a dialog for adding or editing one saved company connection, keyed by the id chosen at
 * construction. Setup fills the fields from the stored entry with that id, if there is one. Search
 * asks AuthenticationLogic for settings matching the typed connection name, and Add splits the app
 * server field into host and port and saves the entry under the same id. Loading and saving both
 * write the app server field as host and port joined by a colon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Entity.Model;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.Droid.UI
{
    public class ConnectionInfoDialog : BaseDialog
    {
        #region Controls

        SmartButton btnSearch;
        SmartButton btnCancel;
        Button btnAdd;
        SmartEditText txtConnectionName;
        SmartEditText txtConnectionCompanyName;
        SmartEditText txtAppServer;
        SmartEditText txtDbServer;
        SmartEditText txtDbName;

        #endregion

        #region Fields

        /// <summary>
        /// Used as the lookup key when the fields are loaded and sent as Id when the entry is
        /// saved.
        /// </summary>
        string id;

        #endregion

        #region Constructors

        public ConnectionInfoDialog(Activity activity)
            : base(activity)
        {
            // Without a connection id, a fresh key from EntityUtils.CreateNewPkId makes the dialog
            // start as a new entry.
            this.id = EntityUtils.CreateNewPkId().ToString() + string.Empty;
        }

        public ConnectionInfoDialog(Activity activity, string connectionId)
            : base(activity)
        {
            this.id = connectionId;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Binds each view by resource name, wires the buttons, then awaits the stored login infos;
        /// the fields are filled only when one has an Id equal to id.
        /// </summary>
        protected async override void InitilizeControls()
        {
            base.InitilizeControls();

            this.SetContentView(ResourcesUtils.GetIdentifier(Context, "ui_connection_info", "layout"));
            this.SetCancelable(true);

            this.btnSearch = ResourcesUtils.FindViewById<SmartButton>(this, "btnSearch");
            this.btnCancel = ResourcesUtils.FindViewById<SmartButton>(this, "btnCancel");
            this.btnAdd = ResourcesUtils.FindViewById<Button>(this, "btnAdd");
            this.txtConnectionName = ResourcesUtils.FindViewById<SmartEditText>(this, "txtConnectionName");
            this.txtConnectionCompanyName = ResourcesUtils.FindViewById<SmartEditText>(this, "txtConnectionCompanyName");
            this.txtAppServer = ResourcesUtils.FindViewById<SmartEditText>(this, "txtAppServer");
            this.txtDbServer = ResourcesUtils.FindViewById<SmartEditText>(this, "txtDbServer");
            this.txtDbName = ResourcesUtils.FindViewById<SmartEditText>(this, "txtDbName");

            this.btnCancel.Click += this.BtnCancel_Click;
            this.btnAdd.Click += this.BtnAdd_Click;

            this.btnCancel.SetBackgroundTint("focusedColor");
            this.btnSearch.Click += this.BtnSearch_Click;

            using (AuthenticationLogic authenticationLogic = new AuthenticationLogic())
            {
                List<CompanyConnectionInfo> infos = await authenticationLogic.GetLoginInfos();
                CompanyConnectionInfo info = infos.FirstOrDefault(x => x.Id == this.id);

                if (info != null)
                {
                    this.txtConnectionName.Text = info.Name;
                    this.txtConnectionCompanyName.Text = info.CompanyName;
                    this.txtAppServer.Text = info.AppServer + ":" + info.AppPort.ToString();
                    this.txtDbServer.Text = info.DbServer;
                    this.txtDbName.Text = info.DbName;
                }
            }
        }

        /// <summary>
        /// A loading indicator is shown for the lookup and closed on every way out, including the
        /// catch.
        /// </summary>
        private async void BtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this.Context);

                using (AuthenticationLogic authenticationLogic = new AuthenticationLogic())
                {
                    MobileConnectionInfo info = await authenticationLogic.GetMobileConnectionInfo(this.txtConnectionName.Text);

                    if (info != null)
                    {
                        this.txtConnectionCompanyName.Text = info.Name;
                        this.txtAppServer.Text = info.AppServer + ":" + info.AppPort;
                        // The port is appended after a comma unless it is empty or "1433", e.g.
                        // "db01" with DbPort "1500" gives "db01,1500", while "1433" gives just
                        // "db01".
                        this.txtDbServer.Text = info.DbServer + (info.DbPort != "1433" && !string.IsNullOrEmpty(info.DbPort) ? "," + info.DbPort : string.Empty);
                        this.txtDbName.Text = info.DbName;
                    }
                    else
                    {
                        // The return below skips the CloseLoading after the using block, so the
                        // indicator is closed here first.
                        UserInterfaceUtils.CloseLoading();
                        UserInterfaceUtils.ShowNotificationWarning(this.CurrentContext, "Тохиргооны мэдээлэл олдохгүй байна.", "Анхааруулга");
                        return;
                    }
                }

                UserInterfaceUtils.CloseLoading();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.CloseLoading();
                UserInterfaceUtils.ShowError(this.CurrentContext, ex, "Алдаа");
            }
        }

        private async void BtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Appending string.Empty turns a null Text into an empty string, so it gets the
                // warning.
                bool hasNoPort = !(this.txtAppServer.Text + string.Empty).Contains(":");

                if (hasNoPort)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this.CurrentContext, "Апп серверийн тохиргоо буруу байна.", "Анхааруулга");
                    return;
                }

                string[] appIpPort = this.txtAppServer.Text.Split(":");
                string appPort = "8080";
                string appServer = "localhost";
                bool isHttps = this.txtAppServer.Text.Contains("://");

                if (isHttps)
                {
                    appServer = appIpPort[0] + ":" + appIpPort[1];
                    appPort = appIpPort[2];
                }
                else
                {
                    appServer = appIpPort[0];
                    appPort = appIpPort[1];
                }

                using (AuthenticationLogic authenticationLogic = new AuthenticationLogic())
                {
                    // The "0" prefix makes an empty port parse as 0, while "8080" becomes "08080"
                    // and still gives 8080.
                    await authenticationLogic.SaveLoginInfo(new CompanyConnectionInfo()
                    {
                        Id = this.id,
                        CompanyName = this.txtConnectionCompanyName.Text,
                        Name = this.txtConnectionName.Text,
                        DbName = this.txtDbName.Text,
                        DbServer = this.txtDbServer.Text,
                        AppServer = appServer,
                        AppPort = Convert.ToInt32("0" + appPort)
                    });
                }

                UserInterfaceUtils.ShowNotificationInfo(this.CurrentContext, "Амжилттай хадгаллаа.", "Амжилттай.");

                // Runs only after the save and the success notice, so a thrown exception leaves
                // the dialog open with the entered values.
                this.Dismiss();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this.CurrentContext, ex, "Алдаа");
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Dismiss();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this.CurrentContext, ex, "Алдаа");
            }
        }

        #endregion
    }
}
