/*
 * Shows a dialog that lists company connection records fetched through the authentication logic,
 * and lets the user open a second dialog to add a connection. Controls are looked up by resource
 * name once the layout is set. The list is then loaded in the background, and its adapter is
 * assigned on the UI thread. Closing the add dialog triggers a reload.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.FENVOTRO.Entity.Model;
using System;
using System.Collections.Generic;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Adapters;

namespace SolmeVik.Droid.UI
{
	/// <summary>
	/// Компанийн холболтын жагсаалт
	/// </summary>
	public class ConnectionListDialog : BaseDialog
	{
		#region Private fields
		private SmartButton btnCancel;
		private Button btnAdd;
		private ListView lvConnectionList;
		#endregion

		#region Constructors
		public ConnectionListDialog(Activity activity) : base(activity) { }
		#endregion

		#region Override methods

		protected override void InitilizeControls()
		{
			base.InitilizeControls();
			// The layout must be set before the FindViewById lookups below, or they have no views
			// to find.
			SetContentView(ResourcesUtils.GetIdentifier(Context, "ui_connection_list", "layout"));

			btnCancel = this.FindViewById<SmartButton>("btnCancel");
			btnAdd = this.FindViewById<Button>("btnAdd");
			lvConnectionList = this.FindViewById<ListView>("lvConnectionList");

			SetCancelable(true);
			btnCancel.SetBackgroundTint("focusedColor");

			btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			btnAdd.Click += new System.EventHandler(this.btnAdd_Click);

			AsyncUtils.RunAsync(() => LoadData());
		}
		#endregion

		#region Private methods
		private async void LoadData()
		{
			try
			{
				using (var authLogic = new AuthenticationLogic())
				{
					var infolist = await authLogic.GetLoginInfos();
					// A null result clears the adapter. Otherwise the records are converted to a
					// dictionary, and Dismiss is passed so the adapter can close this dialog.
					CurrentContext.RunOnUiThread(() => lvConnectionList.Adapter = infolist == null ? null : new ConnectionListAdapter(CurrentContext, Converter.ToDictionary<List<CompanyConnectionInfo>>(infolist), Dismiss));
				}
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
			}
		}
		#endregion

		#region Evetns
		private void btnAdd_Click(object sender, EventArgs e)
		{
			// The ActionInProgress flag blocks repeated taps, but it is cleared as soon as Show
			// returns, not when the child dialog closes.
			if (ActionInProgress)
				return;

			ActionInProgress = true;
			var dialog = new ConnectionInfoDialog(CurrentContext);
			dialog.Closed += new EventHandler(this.Dialog_Closed);
			dialog.Show();

			ActionInProgress = false;
		}

		private void Dialog_Closed(object sender, EventArgs e)
		{
			// Reloads the list so that a connection added in the child dialog appears.
			LoadData();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Dismiss();
		}
		#endregion
	}
}
