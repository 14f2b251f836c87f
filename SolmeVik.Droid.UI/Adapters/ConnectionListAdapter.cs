/*
 * Binds saved company connections to list rows and handles the row actions. Each bind writes the
 * row's connection Id into the Tag of its views, and the shared click handlers read that Tag back
 * to learn which connection was acted on. Tapping a row stores its Id as the selected login,
 * awaits reloading login info and then calls the dismiss callback. Deleting a row, or closing the
 * edit dialog, reloads the list from AuthenticationLogic and refreshes the adapter.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Entity.Model;
using System;
using System.Collections.Generic;

namespace SolmeVik.Droid.UI.Adapters
{
    public class ConnectionListAdapter : BaseRowAdapter<CompanyConnectionInfo>
    {
        public ConnectionListAdapter(Context context, List<global::SolmeVik.FENVOTRO.Entity.Model.CompanyConnectionInfo> connectionInfos, Action dismiss) : base(context, connectionInfos, dismiss)
        {
        }

        public override string LayoutName { get { return "ui_connection_list_row"; } }


        /// <summary>
        /// Runs on every row bind, and convertView may be a recycled row, so each visual state is
        /// set on both branches rather than only when it changes.
        /// </summary>
        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            var txtConnectionName = ResourcesUtils.FindViewById<TextView>(convertView, "txtConnectionName");
            var btnEdit = ResourcesUtils.FindViewById<Button>(convertView, "btnEdit");
            var btnDelete = ResourcesUtils.FindViewById<SmartButton>(convertView, "btnDelete");
            var llConnection = ResourcesUtils.FindViewById<LinearLayout>(convertView, "llConnection");

            var data = base.Datasource[position];
            // For example, Name "Main" and CompanyName "North" display as "Main-North".
            txtConnectionName.Text = string.Format("{0}-{1}", data.Name, data.CompanyName);
            txtConnectionName.SetTextColor(Android.Graphics.Color.Black);


            // The stored selected login Id is compared with each row's Id so the current
            // connection is highlighted.
            var currentConnectionId = ApplicationUtils.GetLocalConfig("SelectedLogin", "");

            var isSelectedConnection = data.Id == currentConnectionId;
            if (isSelectedConnection)
            {
                llConnection.SetBackgroundColor(Android.Graphics.Color.LightGray);
            }
            else
            {
                llConnection.SetBackgroundColor(Android.Graphics.Color.White);
            }

            btnDelete.SetBackgroundTint("red");


            // A null Tag means this view has not been bound yet, so each handler is attached once.
            // Recycled views keep their handlers and only get a new Tag, which stops one click
            // from firing the same handler several times.
            if (txtConnectionName.Tag == null)
            {
                txtConnectionName.Click += OnConnectionClick;
            }

            if (llConnection.Tag == null)
            {
                llConnection.Click += OnConnectionClick;
            }

            if (btnEdit.Tag == null)
            {
                btnEdit.Click += OnEditClick;
            }
            if (btnDelete.Tag == null)
            {
                btnDelete.Click += OnDeleteClick;
            }
            // These Tags are the only link from the shared handlers back to the row's connection,
            // so they are rewritten on every bind, including for recycled views.
            txtConnectionName.Tag = data.Id;
            btnEdit.Tag = data.Id;
            btnDelete.Tag = data.Id;
            llConnection.Tag = data.Id;
        }

        private async void OnDeleteClick(object sender, EventArgs e)
        {
            try
            {
                var btBack = sender as Button;
                using (var authenticationLogic = new AuthenticationLogic())
                {
                    // Appending string.Empty turns a missing Tag into an empty string instead of
                    // null.
                    await authenticationLogic.DelLoginInfo(btBack.Tag?.ToString() + string.Empty);

                    // The whole list is read again after the delete, rather than one item being
                    // removed, so the rows mirror the stored data.
                    var loginInfo = await authenticationLogic.GetLoginInfos();
                    this.Datasource = loginInfo;
                    NotifyDataSetChanged();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(base.Context as Android.App.Activity, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Both the row text and the row layout route here, and each carries the Id in its Tag.
        /// </summary>
        private async void OnConnectionClick(object sender, EventArgs e)
        {
            try
            {
                var selectedLogin = string.Empty;
                if (sender is TextView)
                {
                    selectedLogin = (sender as TextView).Tag?.ToString() + string.Empty;
                }
                else if (sender is LinearLayout)
                {
                    selectedLogin = (sender as LinearLayout).Tag?.ToString() + string.Empty;
                }

                if (string.IsNullOrEmpty(selectedLogin))
                    return;

                // The Id is saved first, then LoadLoginInfo is awaited, and only then is Dismiss
                // called, so the dialog closes after loading has finished.
                ApplicationUtils.SaveLocalConfig("SelectedLogin", selectedLogin);
                await ApplicationUtils.LoadLoginInfo();

                if (Dismiss != null)
                    Dismiss();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(base.Context as Android.App.Activity, ex, "Алдаа");
            }
        }

        private void OnEditClick(object sender, EventArgs e)
        {
            try
            {
                // A new dialog is created on each click with the row's Id, and its Closed event
                // reloads the list.
                var recepOfficeAddDialog = new ConnectionInfoDialog(base.Context as Android.App.Activity, (sender as Button).Tag?.ToString() + string.Empty);
                recepOfficeAddDialog.Closed += OnDialogClosed;
                recepOfficeAddDialog.Show();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(base.Context as Android.App.Activity, ex, "Алдаа");
            }

        }

        /// <summary>
        /// Replaces Datasource with a fresh read so that changes made in the edit dialog appear in
        /// the rows.
        /// </summary>
        private async void OnDialogClosed(object s, EventArgs args)
        {
            using (var authenticationLogic = new AuthenticationLogic())
            {
                var loginInfo = await authenticationLogic.GetLoginInfos();
                this.Datasource = loginInfo;
                NotifyDataSetChanged();
            }
        }
    }
}
