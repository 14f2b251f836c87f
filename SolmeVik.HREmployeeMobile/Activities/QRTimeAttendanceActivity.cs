/*
 * Records the user's arrival or departure by scanning a QR code, and shows today's work hours and
 * today's attendance records. On each resume the camera permission is checked, and LoadData runs
 * only once it is granted; LoadData fills the grid and the header and stores the first timetable
 * row in employeeTimeModel. The arrive and leave buttons set inOutMode to 0 or 1 and open a QR
 * scanner with a custom overlay. The scanned text goes to Save, which checks it against
 * GeneratedQRCodeLog, sends the in/out record using inOutMode and employeeTimeModel.IsWorkDay, and
 * then calls LoadData again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.CardView.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using ZXing;
using ZXing.Mobile;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Цаг бүртгэл /QR/", ScreenOrientation = ScreenOrientation.Portrait)]
    public class QRTimeAttendanceActivity : BaseAppCompatActivity
    {
        #region Fields

        private SmartTextView txtDate;
        private SmartTextView txtWorkTime;
        private SmartTextView txtWarning;
        private LinearLayout llContent;
        private CardView btnArrive;
        private CardView btnLeave;
        private MobileBarcodeScanner scanner;
        private GridControl gcTimeInfo;

        /// <summary>
        /// First timetable row from the last LoadData; it supplies the work hours shown in the
        /// header and the IsWorkDay value sent with each record.
        /// </summary>
        private EmployeeTimeTableModel employeeTimeModel;
        /// <summary>
        /// 0 for arrival, 1 for departure. A button sets it before scanning, and Save reads it for
        /// both the request and the success message.
        /// </summary>
        private int inOutMode;

        #endregion

        #region Constructor

        public QRTimeAttendanceActivity()
        {
            LayoutName = "qr_time_register";
        }

        #endregion

        #region Methods

        public override void InitControls()
        {
            base.InitControls();

            txtDate = ResourcesUtils.FindViewById<SmartTextView>(this, "txtDate");
            txtWorkTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtWorkTime");
            txtWarning = ResourcesUtils.FindViewById<SmartTextView>(this, "txtWarning");
            btnArrive = ResourcesUtils.FindViewById<CardView>(this, "btnArrive");
            btnLeave = ResourcesUtils.FindViewById<CardView>(this, "btnLeave");
            llContent = ResourcesUtils.FindViewById<LinearLayout>(this, "llContent");
            gcTimeInfo = ResourcesUtils.FindViewById<GridControl>(this, "gcTimeInfo");

            // This is the only column kept frozen, through FrozenColumnsCount = 1 in LoadData, so
            // the date stays in view while the other columns scroll.
            gcTimeInfo.AddColumn("Date", "Огноо", true, Syncfusion.SfDataGrid.ColumnSizer.Star, GridFieldType.Date).MinimumWidth = 140;
            gcTimeInfo.AddColumn("DateName", "Гараг", true, Syncfusion.SfDataGrid.ColumnSizer.Star, GridFieldType.Text).MinimumWidth = 120;
            gcTimeInfo.AddColumn("DeviceType", "Төхөөрөмжийн төрөл", true, Syncfusion.SfDataGrid.ColumnSizer.Star, GridFieldType.Text).MinimumWidth = 120;
            gcTimeInfo.AddColumn("InOutType", "Оролт", true, Syncfusion.SfDataGrid.ColumnSizer.Star, GridFieldType.Text).MinimumWidth = 120;
            gcTimeInfo.AddColumn("Time", "Бүртгүүлсэн цаг", true, Syncfusion.SfDataGrid.ColumnSizer.Star, GridFieldType.Text).MinimumWidth = 120;


            // The mode is set before GetCamera because the scan is awaited and Save reads the
            // field only after the scan returns.
            btnArrive.Click += (a, b) =>
            {
                inOutMode = 0;
                GetCamera();
            };
            btnLeave.Click += (a, b) =>
            {
                inOutMode = 1;
                GetCamera();
            };
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Loading is driven by the permission check, so the timetable and grid are filled only
            // when camera access exists.
            CheckCameraPermission();
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                List<EmployeeTimeTableModel> employeeTimeTable = new List<EmployeeTimeTableModel>();
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeTimeTable = await businessLogic.GetEmployeeTimeTable();

                    // Passing the same date as both bounds limits the grid to today's records.
                    var employeeTimeReports = await businessLogic.GetEmployeeTimeAttendanceData(DateTime.Now, DateTime.Now);
                    if (employeeTimeReports.Count > 0)
                    {
                        gcTimeInfo.FrozenColumnsCount = 1;
                        // Cleared before reassigning so that the grid rebinds to the new rows.
                        gcTimeInfo.ItemsSource = null;
                        gcTimeInfo.ItemsSource = employeeTimeReports;
                        gcTimeInfo.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        gcTimeInfo.ItemsSource = null;
                        gcTimeInfo.Visibility = ViewStates.Gone;
                    }

                    employeeTimeModel = employeeTimeTable.FirstOrDefault();
                    if (employeeTimeModel != null)
                    {
                        txtWarning.Visibility = ViewStates.Gone;
                        llContent.Visibility = ViewStates.Visible;

                        RunOnUiThread(() =>
                        {
                            // The header shows today's date with its day name, and the work hours
                            // as "begin - end", or " - " when no begin time is set.
                            txtDate.Text = string.Format("{0:yyyy/MM/dd}, {1}", DateTime.Now, HRMobileUtils.DayName(DateTime.Now.DayOfWeek));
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


        private async void GetCamera()
        {
            try
            {
                // A new scanner is created for each tap and kept in the field so that
                // BtnClose_Click can cancel the scan that is open.
                scanner = new MobileBarcodeScanner(this);
                scanner.UseCustomOverlay = true;

                var scanview = LayoutInflater.Inflate(Resource.Layout.qr_scanning_page, null);
                var btnClose = scanview.FindViewById<SmartButton>(Resource.Id.btnClose);
                var innerRect = scanview.FindViewById<ImageView>(Resource.Id.imgAnimate);

                scanner.CustomOverlay = scanview;

                btnClose.Click += BtnClose_Click;

                // Moves the overlay's scan line from the top to 240 dp down over 2.5 seconds with
                // a constant speed, restarting endlessly. DpToPixels converts the distance so it
                // looks the same on every screen density.
                ObjectAnimator objectAnimator = ObjectAnimator.OfFloat(innerRect, "Y", 0, DpToPixels(240));
                objectAnimator.SetDuration(2500);
                objectAnimator.RepeatCount = ValueAnimator.Infinite;
                objectAnimator.SetInterpolator(new LinearInterpolator());
                objectAnimator.RepeatMode = ValueAnimatorRepeatMode.Restart;
                objectAnimator.Start();

                var options = new MobileBarcodeScanningOptions
                {
                    TryHarder = true,
                    AutoRotate = false,
                    UseFrontCameraIfAvailable = false,
                    PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE }
                };
                // Save does nothing when the result is null or has empty text, so closing the
                // overlay ends without any request.
                var result = await scanner.Scan(options);
                Save(result);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг харуулах боломжгүй байна.");
            }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            if (scanner != null)
            {
                scanner.Cancel();
            }
        }

        private async void Save(ZXing.Result scannerResult)
        {
            try
            {
                if (scannerResult != null && !string.IsNullOrEmpty(scannerResult.Text))
                {
                    using (var businessLogic = new HREmployeeMobileBusinessLogic())
                    {
                        // The configuration value "Y" selects constant-QR validation; any other
                        // value selects a lookup by id that also requires the IsValid flag.
                        bool isUseConstantQR = ApplicationUtils.GetConfigurationValue("UseConstantQR") == "Y";

                        string qrString = scannerResult.Text ?? "";
                        // The QR text is expected to be a numeric log id; for example, " 1234 "
                        // parses to 1234 after Trim.
                        if (!long.TryParse(qrString.Trim(), out long qrResult))
                        {
                            UserInterfaceUtils.ShowWarning(this, "QR-ийн формат буруу байна!", "Анхааруулга", null);
                        }

                        await System.Threading.Tasks.Task.Delay(1000);

                        UserInterfaceUtils.ShowLoading(this);

                        var qrValidation = new GeneratedQRCodeLog();
                        if (isUseConstantQR)
                        {
                            // In constant mode the code must match a log row whose PkId is the
                            // scanned id and whose ValidDate is today, formatted as yyyy/MM/dd.
                            var qrValidations = await businessLogic.GetAll<GeneratedQRCodeLog>($"ValidDate = '{DateTime.Now.ToString("yyyy/MM/dd")}' AND PkId = {qrResult}", "");
                            qrValidation = qrValidations?.FirstOrDefault();
                        }
                        else
                        {
                            // Otherwise the row is fetched by id alone and must also be flagged
                            // valid, which the check below enforces.
                            var qrLog = await businessLogic.GetByPkId("GeneratedQRCodeLog", qrResult);
                            qrValidation = qrLog as GeneratedQRCodeLog;
                        }

                        if (qrValidation == null)
                        {
                            UserInterfaceUtils.ShowWarning(this, "Хүчингүй QR байна!", "Анхааруулга", null);
                            return;
                        }
                        else if (qrValidation.IsValid != EntityValue.YES && !isUseConstantQR)
                        {
                            UserInterfaceUtils.ShowWarning(this, "Хүчингүй QR байна!", "Анхааруулга", null);
                            return;
                        }

                        // The code is marked as used in memory only; it is written back below, and
                        // only in one-time mode after the registration succeeds.
                        qrValidation.IsValid = EntityValue.NO;
                        qrValidation.Status = EntityStatus.MODIFIED;

                        string result = await businessLogic.SaveEmployeeInOutData(inOutMode, "Q", employeeTimeModel.IsWorkDay, 0);
                        // A reply that parses as a DateTime is taken as the registered time and
                        // shown in the success message; any other reply is shown to the user as it
                        // is.
                        if (!DateTime.TryParse(result.Trim(), out _))
                        {
                            UserInterfaceUtils.ShowNotificationInfo(this, result, "Амжилттай.");
                        }
                        else
                        {
                            if (!isUseConstantQR)
                            {
                                // The update runs only on success, so a rejected registration
                                // leaves a one-time code usable.
                                await businessLogic.Update("GeneratedQRCodeLog", qrValidation);
                            }
                            UserInterfaceUtils.ShowNotificationInfo(this, $"Цаг бүртгэл амжилттай хадгалагдлаа! \nТаны {(inOutMode == 0 ? "ирсэн" : "явсан")} цаг: {result}", "Амжилттай.");
                        }
                    }

                    // Reached only when the code passed validation; the early returns above skip
                    // this reload.
                    LoadData();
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

        /// <summary>
        /// For example, 240 dp at a density of 2.0 gives 480 pixels; the cast drops any fraction.
        /// </summary>
        private int DpToPixels(double dp)
        {
            return (int)(dp * Android.App.Application.Context.Resources.DisplayMetrics.Density);
        }

        private bool IsHaveCameraPermission()
        {
            return CheckSelfPermission(Android.Manifest.Permission.Camera) == Permission.Granted;
        }

        private void CheckCameraPermission()
        {
            if (!IsHaveCameraPermission())
            {
                // When Android reports that a rationale should be shown, the user is asked whether
                // to open the app's settings page instead of getting the system prompt again.
                if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.Camera))
                {
                    UserInterfaceUtils.ShowQuestion(this, "Камер ашиглах зөвшөөрөл өгөөгүй байна. Идэвхжүүлэх тохиргооны цонх нээх үү? Permissions => Camera", "Камер ашиглах зөвшөөрөл хийгдээгүй байна",
                        new Action(() =>
                        {
                            var intent = new Intent(Settings.ActionApplicationDetailsSettings);
                            var uri = Android.Net.Uri.FromParts("package", this.PackageName, null);
                            intent.SetData(uri);
                            intent.AddFlags(ActivityFlags.NewTask);
                            Android.App.Application.Context.StartActivity(intent);
                        }),
                        null);
                }
                else
                {
                    // Request code 1 is matched in OnRequestPermissionsResult.
                    RequestPermissions(new string[] { Android.Manifest.Permission.Camera }, 1);
                }
            }
            else
            {
                LoadData();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == 1)
            {
                // Only the first result is read because only the camera permission is requested
                // with this code.
                if (grantResults[0] == Permission.Granted)
                {
                    LoadData();
                }
                else
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Камер ашиглахыг зөвшөөрсөнгүй!", "Анхааруулга");
                    // The warning text tells the user why the screen stays without data.
                    txtWarning.Text = "Камер ашиглах зөвшөөрөл хийгдээгүй байна!";
                }
            }
            else
            {
                // Other request codes go to the base implementation.
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        #endregion
    }
}
