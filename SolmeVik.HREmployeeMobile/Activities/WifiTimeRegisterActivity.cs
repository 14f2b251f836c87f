/*
 * Records an employee's arrival or departure only while the phone is connected to a Wi-Fi access
 * point whose BSSID appears in the employee's time table. Each resume runs CheckGPSIsEnabled,
 * which requires GPS to be on and location permissions to be granted before LoadTimeData fetches
 * the time table and today's attendance rows. The arrive and leave buttons set inOutMode and call
 * Save, which matches the current BSSID, posts the record and reloads. A toolbar item runs the
 * same checks and then opens a dialog showing the connected network's name and BSSID, with a copy
 * button.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Collections.Generic;
using Syncfusion.SfDataGrid;

using Android.App;
using Android.Locations;
using Android.Net.Wifi;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;

using AndroidX.Core.Content;
using AndroidX.Core.Graphics.Drawable;

using SolmeVik.Droid.UI;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.BusinessLogic;

namespace SolmeVik.HREmployeeMobile.Activities
{
	[Activity(Label = "Цаг бүртгэл /WiFi/", ScreenOrientation = ScreenOrientation.Portrait)]
	public class WifiTimeRegisterActivity : BaseAppCompatActivity
	{
		public WifiTimeRegisterActivity()
		{
			LayoutName = "qr_time_register";
		}

		SmartTextView txtDate, txtWorkTime, txtWarning;
		LinearLayout llContent;
		AndroidX.CardView.Widget.CardView btnArrive, btnLeave;

		GridControl gcTimeInfo;
		/// <summary>
		/// First time-table row, set by LoadTimeData. Save reads its IsWorkDay.
		/// </summary>
		EmployeeTimeTableModel employeeTimeModel;
		int inOutMode; // 0-> Иронэ 1-> Гарна
		/// <summary>
		/// Full time table. Save scans the WiFiBssId of every row for a match with the connected
		/// access point.
		/// </summary>
		private List<EmployeeTimeTableModel> employeeTimeTable;
		/// <summary>
		/// Order matters: OnRequestPermissionsResult checks the first two grant results, which
		/// correspond to these two entries.
		/// </summary>
		private readonly string[] PermissionsGroupLocation = new string[] { Android.Manifest.Permission.AccessCoarseLocation, Android.Manifest.Permission.AccessFineLocation };

		/// <summary>
		/// Цаг бүртгэлийн топ цэс
		/// </summary>
		protected override void InitToolBar(IMenu menu)
		{
			// Item id 0 is the value OnOptionsItemSelected switches on.
			var WifiInfoItem = menu.Add(0, 0, 0, "WiFi -н мэдээлэл");
			WifiInfoItem.SetShowAsAction(ShowAsAction.IfRoom);
			var drawableColorWarning = ContextCompat.GetColor(this, Resource.Color.brandInformationAlertColor);
			var icon1 = ControlUtils.GetAlertDrawable(this, "ic_information", 0, 96, 96, drawableColorWarning);
			DrawableCompat.SetTint(icon1, drawableColorWarning);
			WifiInfoItem.SetIcon(icon1);
		}

		/// <summary>
		/// Цаг бүртгэлийн топ цэс дарагдахад
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Returns false for every item after the base handler has run.
			base.OnOptionsItemSelected(item);
			switch (item.ItemId)
			{
				case 0:
					// Passing true sends the final step to the Wi-Fi info dialog instead of the
					// data reload.
					CheckGPSIsEnabled(true);
					break;
				default:
					break;
			}
			return false;
		}

		/// <summary>
		/// UI-н control-уудыг зохион байгуулалт хийх
		/// </summary>
		public override void InitControls()
		{
			base.InitControls();
			txtDate = FindViewById<SmartTextView>("txtDate");
			txtWorkTime = FindViewById<SmartTextView>("txtWorkTime");
			txtWarning = FindViewById<SmartTextView>("txtWarning");
			btnArrive = FindViewById<AndroidX.CardView.Widget.CardView>("btnArrive");
			btnLeave = FindViewById<AndroidX.CardView.Widget.CardView>("btnLeave");
			llContent = FindViewById<LinearLayout>("llContent");

			gcTimeInfo = FindViewById<GridControl>("gcTimeInfo");

			// Columns bind by property name to the attendance rows returned by
			// GetEmployeeTimeAttendanceData.
			GridUtils.AddColumn(gcTimeInfo, "Date", "Огноо", true, ColumnSizer.SizeToCells, GridFieldType.DateTime).MinimumWidth = 140;
			GridUtils.AddColumn(gcTimeInfo, "DateName", "Гараг", true, ColumnSizer.SizeToCells, GridFieldType.TextField).MinimumWidth = 120;
			GridUtils.AddColumn(gcTimeInfo, "DeviceType", "Төхөөрөмжийн төрөл", true, ColumnSizer.SizeToCells, GridFieldType.TextField).MinimumWidth = 120;
			GridUtils.AddColumn(gcTimeInfo, "InOutType", "Оролт", true, ColumnSizer.SizeToCells, GridFieldType.TextField).MinimumWidth = 120;
			GridUtils.AddColumn(gcTimeInfo, "Time", "Бүртгүүлсэн цаг", true, ColumnSizer.SizeToCells, GridFieldType.TextField).MinimumWidth = 120;

			// inOutMode is a field that Save reads, so it must be set before Save is called.
			btnArrive.Click += (object sender, EventArgs e) =>
			{
				inOutMode = 0;
				Save();
			};
			btnLeave.Click += (object sender, EventArgs e) =>
			{
				inOutMode = 1;
				Save();
			};
		}

		protected override void OnResume()
		{
			base.OnResume();
			// Runs on every return to the screen, so turning GPS on or granting permission in
			// settings and coming back leads to a data reload.
			CheckGPSIsEnabled();
		}

		private async void LoadTimeData()
		{
			try
			{
				UserInterfaceUtils.ShowLoading(this);

				employeeTimeTable = new List<EmployeeTimeTableModel>();
				using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
				{
					employeeTimeTable = await businessLogic.GetEmployeeTimeTable();

					// Start and end are both the current date, so only today's attendance entries
					// are listed.
					var employeeTimeList = await businessLogic.GetEmployeeTimeAttendanceData(DateTime.Now, DateTime.Now);
					if (employeeTimeList.Count > 0)
					{
						gcTimeInfo.FrozenColumnsCount = 1;
						gcTimeInfo.ItemsSource = null;
						gcTimeInfo.ItemsSource = employeeTimeList;
						gcTimeInfo.Visibility = ViewStates.Visible;
					}
					else
					{
						gcTimeInfo.ItemsSource = null;
						gcTimeInfo.Visibility = ViewStates.Gone;
					}

					// Only the first time-table row drives the header. An empty table hides the
					// content and shows a warning instead.
					employeeTimeModel = employeeTimeTable.FirstOrDefault();
					if (employeeTimeModel != null)
					{
						txtWarning.Visibility = ViewStates.Gone;
						llContent.Visibility = ViewStates.Visible;

						RunOnUiThread(() =>
						{
							txtDate.Text = string.Format("{0:yyyy/MM/dd}, {1}", DateTime.Now, HRMobileUtils.DayName(DateTime.Now.DayOfWeek));
							// Without a BeginTime, the work hours show as " - ".
							txtWorkTime.Text = string.IsNullOrEmpty(employeeTimeModel.BeginTime) ? " - " : string.Format("{0} - {1}", employeeTimeModel.BeginTime, employeeTimeModel.EndTime);
						});
					}
					else
					{
						txtWarning.Text = "Таны мэдээлэл цаг бүртгэлийн системээс олдсонгүй!";
						llContent.Visibility = ViewStates.Gone;
						txtWarning.Visibility = ViewStates.Visible;
					}
				}
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
				txtWarning.Text = "Таны мэдээлэл цаг бүртгэлийн системээс олдсонгүй!";
			}
			finally
			{
				UserInterfaceUtils.CloseLoading();
			}
		}

		private async void Save()
		{
			try
			{
				WifiManager wifiManager = (WifiManager)GetSystemService(Context.WifiService);
				WifiInfo wifiInfo = wifiManager.ConnectionInfo;

				// The access point match is case-insensitive, because both sides go through
				// ToUpper, and rows without a WiFiBssId are ignored. A null BSSID fails the check.
				// A match implies a non-empty time table, the same list from which LoadTimeData
				// took employeeTimeModel.
				if (employeeTimeTable != null && wifiInfo.BSSID != null && employeeTimeTable.Where(a => !string.IsNullOrEmpty(a.WiFiBssId) && a.WiFiBssId.ToUpper() == wifiInfo.BSSID.ToUpper()).Count() > 0)
				{
					using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
					{
						// Ажилтны ирц бүртгэл
						UserInterfaceUtils.ShowLoading(this);
						// Posts the record with inOutMode and the code "W". The reply is either a
						// time string or a message.
						string responseData = await businessLogic.SaveEmployeeInOutData(inOutMode, "W", employeeTimeModel.IsWorkDay, 0);
						DateTime resultData;
						// A reply that parses as a date and time is treated as the recorded time
						// and shown with "ирсэн" for arrival or "явсан" for departure. Any other
						// reply is shown as it is.
						if (DateTime.TryParse(responseData.Trim(), out resultData))
						{
							UserInterfaceUtils.ShowNotificationInfo(this, string.Format("Цаг бүртгэл амжилттай хадгалагдлаа! \nТаны {0} цаг: {1}", inOutMode == 0 ? "ирсэн" : "явсан", responseData), "Амжилттай.");
						}
						else
						{
							UserInterfaceUtils.ShowNotificationInfo(this, responseData, "Амжилттай.");
						}
						// Reloads so the grid lists the new entry.
						LoadTimeData();
					}
				}
				else
				{
					UserInterfaceUtils.ShowNotificationWarning(this, "Зөвшөөрөгдсөн WiFi сүлжээнд холбогдоогүй байна!", "Анхааруулга");
				}
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
			}
			finally
			{
				UserInterfaceUtils.CloseLoading();
			}
		}

		private void CheckGPSIsEnabled(bool isInfo = false)
		{
			try
			{
				// Checks run in order: the GPS provider must be on, then location permissions must
				// be granted, and only then does the requested action run.
				if (!IsGpsEnabled())
				{
					UserInterfaceUtils.ShowQuestion(this, "GPS асаагаагүй үед цагаа бүртгүүлэх боломжгүй! \nGPS асаах тохиргоог нээх үү?", "GPS унтраалттай байна", () =>
					{
						Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
						// NewTask is added because the settings screen is started through the
						// application context, not this activity.
						intent.AddFlags(ActivityFlags.NewTask);
						Android.App.Application.Context.StartActivity(intent);
					}, null);
					txtWarning.Text = "GPS ашиглах зөвшөөрөл хийгдээгүй байна!";
				}
				else if (!IsLocationPermissionGranted())
				{
					// When Android reports that a rationale should be shown, the user is offered
					// the app's settings page. Otherwise the system permission prompt appears with
					// request code 0.
					if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation))
					{
						UserInterfaceUtils.ShowQuestion(this, "GPS- ашиглах зөвшөөрөл өгөөгүй байна. Идэвхжүүлэх тохиргооны цонх нээх үү? Permissions => Location", "GPS-ашиглах зөвшөөрөл хийгдээгүй байна", () =>
						{
							Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
							var uri = Android.Net.Uri.FromParts("package", PackageName, null);
							intent.SetData(uri);
							intent.AddFlags(ActivityFlags.NewTask);
							Android.App.Application.Context.StartActivity(intent);
						}, null);
					}
					else
					{
						RequestPermissions(PermissionsGroupLocation, 0);
					}
					txtWarning.Text = "GPS ашиглах зөвшөөрөл хийгдээгүй байна!";
				}
				else
				{
					if (isInfo)
						ShowWifiInfoDialog();
					else
						LoadTimeData();
				}
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(this, ex, "Алдаа");
			}
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
		{
			if (requestCode == 0)
			{
				// Both entries must be granted. On success the checks run again without isInfo, so
				// they end in LoadTimeData even if the request began from the toolbar item.
				if (grantResults.Length > 1 && grantResults[0] == Android.Content.PM.Permission.Granted && grantResults[1] == Android.Content.PM.Permission.Granted)
				{
					CheckGPSIsEnabled();
				}
				else
				{
					UserInterfaceUtils.ShowNotificationWarning(this, "GPS ашиглахыг зөвшөөрсөнгүй!", "Анхааруулга");
					txtWarning.Text = "GPS ашиглах зөвшөөрөл хийгдээгүй байна!";
				}
			}
			else
			{
				// Other request codes are left to the base activity.
				base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			}
		}

		/// <summary>
		/// GPS асаалттай эсэхийг шалгана.
		/// </summary>
		private bool IsGpsEnabled()
		{
			LocationManager locationManager = (LocationManager)GetSystemService(Context.LocationService);
			// Only the GPS provider counts, so network-based location alone does not pass this
			// check.
			return locationManager.IsProviderEnabled(LocationManager.GpsProvider);
		}

		/// <summary>
		///Байршил тогтоох зөвшөөрлийг шалгана.
		/// </summary>
		private bool IsLocationPermissionGranted()
		{
			// Both fine and coarse location must be granted for this to return true.
			return ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted &&
				ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessCoarseLocation) == Android.Content.PM.Permission.Granted;
		}

		private void ShowWifiInfoDialog()
		{
			try
			{
				Android.App.Dialog dialogWarning = new Android.App.Dialog(this);
				dialogWarning.SetContentView(Resource.Layout.wifi_network_info);
				SmartTextView txtHardwareId = (SmartTextView)dialogWarning.FindViewById(Resource.Id.txtHardwareId);
				SmartTextView txtTitle = (SmartTextView)dialogWarning.FindViewById(Resource.Id.txtTitle);
				SmartTextView txtNetworkName = (SmartTextView)dialogWarning.FindViewById(Resource.Id.txtNetworkName);
				SmartImageButton imgBtnCopy = (SmartImageButton)dialogWarning.FindViewById(Resource.Id.imgBtnCopy);
				txtTitle.Text = "Холбогдсон WiFi-ийн мэдээлэл";

				Button buttonNegative = (Button)dialogWarning.FindViewById(Resource.Id.btnNegative);

				WifiManager wifiManager = (WifiManager)GetSystemService(Context.WifiService);
				WifiInfo wifiInfo = wifiManager.ConnectionInfo;

				// SSID and BSSID come from the current connection. The BSSID is the value Save
				// compares with WiFiBssId, and the copy button puts it on the clipboard.
				txtNetworkName.Text = wifiInfo.SSID;
				txtHardwareId.Text = wifiInfo.BSSID;

				buttonNegative.Click += (s, e1) =>
				{
					dialogWarning.Dismiss();
				};
				imgBtnCopy.Click += (s, e1) =>
				{
					ClipboardManager clipboard = GetSystemService(ClipboardService) as ClipboardManager;
					ClipData clipData = ClipData.NewPlainText("WiFi төхөөрөмжийн код", txtHardwareId.Text);
					clipboard.PrimaryClip = clipData;
					UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хуулагдлаа", "Амжилттай.");
				};

				dialogWarning.Window.SetSoftInputMode(SoftInput.AdjustResize);
				// Full-width window sized to its content, with a transparent window background.
				dialogWarning.Window.SetLayout(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
				dialogWarning.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				dialogWarning.Show();
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(this, ex, "Алдаа");
			}
		}
	}
}
