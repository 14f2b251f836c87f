/*
 * Shows the signed-in employee's profile and lets them replace or delete their photo. InitControls
 * wires the views and calls LoadData, which fetches an EmployeeInfoModel through
 * HREmployeeMobileBusinessLogic and fills the fields. Tapping the card opens a bottom dialog, but
 * only with the ChangePicture permission. From that dialog the user can start the camera or the
 * gallery for a result (after checking and, if needed, requesting the runtime permission) or
 * delete the stored photo. OnActivityResult resizes the returned image into the shared bitmap
 * field, and SaveImage then inserts or updates the EmployeePicture record, keeping
 * employeeInfo.EmployeePicturePkId in step so the next save or delete targets the right row.
 */
using System;
using AndroidX.CardView.Widget;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using static Android.Views.View;
using AlertDialog = Android.App.AlertDialog;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Профайл", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EmployeeProfileActivity : BaseAppCompatActivity
    {
        private CardView myCardView;
        private ImageView imgLogo;
        private SmartTextView txtEmployeeName;
        private SmartTextView txtPositionName;
        private SmartTextView txtOrganizationName;
        private SmartTextView txtDepartmentName;
        private SmartTextView txtHireDate;
        private SmartTextView txtNdshPaidYear;
        private SmartTextView txtVacationDay;
        private SmartImageButton btnChangePass;
        /// <summary>
        /// The photo menu. ShowDialog replaces it on every open, and OnActivityResult and
        /// DeletePicture dismiss whichever instance is current.
        /// </summary>
        Dialog dialogMenu;
        /// <summary>
        /// Profile loaded by LoadData. SaveImage and ShowDialog read its EmployeePicturePkId to
        /// choose between update, insert and offering delete.
        /// </summary>
        EmployeeInfoModel employeeInfo;
        /// <summary>
        /// Last picked image after resizing. OnActivityResult sets it and SaveImage encodes it, so
        /// it has to be assigned before SaveImage runs.
        /// </summary>
        Bitmap bitmap;

        public EmployeeProfileActivity()
        {
            LayoutName = "ui_employee_profile";
        }
        public override void InitControls()
        {
            base.InitControls();
            myCardView = this.FindViewById<CardView>("myCardView");
            imgLogo = this.FindViewById<ImageView>("imgLogo");
            txtEmployeeName = this.FindViewById<SmartTextView>("txtEmployeeName");
            txtPositionName = this.FindViewById<SmartTextView>("txtPositionName");
            txtOrganizationName = this.FindViewById<SmartTextView>("txtOrganizationName");
            txtDepartmentName = this.FindViewById<SmartTextView>("txtDepartmentName");
            txtHireDate = this.FindViewById<SmartTextView>("txtHireDate");
            txtNdshPaidYear = this.FindViewById<SmartTextView>("txtNdshPaidYear");
            txtVacationDay = this.FindViewById<SmartTextView>("txtVacationDay");
            btnChangePass = this.FindViewById<SmartImageButton>("btnChangePass");
            // Every user can reach the change-password screen; only the photo menu below depends
            // on a permission.
            btnChangePass.Click += (sender, args) => { this.StartActivity<UserChangePassword>(); };

            // Without the ChangePicture permission the card gets no click handler, so the photo
            // cannot be changed or deleted from this screen.
            if (FENVOTRO.Application.ApplicationUtils.HasPermission("HREmployeeMobileEmployee", "ChangePicture"))
            {
                myCardView.Click += (sender, args) => { ShowDialog(); };
            }
            LoadData();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                // Request code 0 matches the camera launch in TakeAPicture. The image is read as a
                // Bitmap from the "data" extra.
                if (requestCode == 0 && resultCode == Result.Ok && data.HasExtra("data"))
                {
                    bitmap = ResizeBitmap((Bitmap)data.Extras.Get("data"));
                    imgLogo.SetImageBitmap(bitmap);
                    if (bitmap != null)
                    {
                        SaveImage();
                    }
                }
                else if (requestCode == 1 && resultCode == Result.Ok)
                {
                    // This branch matches request code 1, the image chooser started by
                    // ChooseAPicture, and reads the picked image through the content URI in
                    // data.Data.
                    if (data != null && data.Data != null)
                    {
                        // Below Android 9 (API 28) MediaStore.Images.Media.GetBitmap loads the
                        // URI. From that level on, ImageDecoder decodes it instead.
                        if (Build.VERSION.SdkInt < BuildVersionCodes.P)
                        {
                            bitmap = ResizeBitmap(MediaStore.Images.Media.GetBitmap(ContentResolver, data.Data));
                            imgLogo.SetImageBitmap(bitmap);
                            if (bitmap != null)
                            {
                                SaveImage();
                            }
                        }
                        else
                        {
                            ImageDecoder.Source source = ImageDecoder.CreateSource(ContentResolver, data.Data);
                            bitmap = ResizeBitmap(ImageDecoder.DecodeBitmap(source));
                            imgLogo.SetImageBitmap(bitmap);
                            if (bitmap != null)
                            {
                                SaveImage();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "Алдаа");
            }
            finally
            {
                // Runs whether the pick succeeded, was cancelled or threw. The null check covers a
                // result arriving when no menu was ever created.
                if (dialogMenu != null)
                {
                    dialogMenu.Dismiss();
                }
            }
        }
        /// <summary>
        /// Being async void, this returns to the caller at the first await. The fields fill later
        /// through RunOnUiThread while the loading overlay, closed in finally, covers the wait.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                // The empty model is replaced by the server result. If that result is null,
                // employeeInfo becomes null, no field is filled and SaveImage later returns
                // without saving.
                employeeInfo = new EmployeeInfoModel();
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    this.ShowLoading();
                    employeeInfo = await businessLogic.GetEmployeeInfo();
                    if (employeeInfo != null)
                    {
                        RunOnUiThread(() =>
                        {
                            // The shown name is ParentName, a space, then EmployeeName.
                            txtEmployeeName.Text = string.Format("{0} {1}", employeeInfo.ParentName, employeeInfo.EmployeeName);
                            txtPositionName.Text = employeeInfo.PositionName;
                            txtOrganizationName.Text = employeeInfo.OrganizationName;
                            txtDepartmentName.Text = employeeInfo.DepartmentName;
                            // A missing hire date, or one equal to DateTime.MinValue, shows as
                            // empty text instead of a formatted date.
                            txtHireDate.Text = (employeeInfo.HireDate.HasValue && employeeInfo.HireDate != DateTime.MinValue) ? HRMobileUtils.DateTimeToString(employeeInfo.HireDate.Value) : string.Empty;

                            // Null counts are shown as 0 before the unit word, for example a null
                            // NdshPaidYear prints 0 followed by the year suffix.
                            txtNdshPaidYear.Text = string.Format("{0} жил", employeeInfo.NdshPaidYear.HasValue ? employeeInfo.NdshPaidYear : (short)0);
                            txtVacationDay.Text = string.Format("{0} өдөр", employeeInfo.VacationDay.HasValue ? employeeInfo.VacationDay : (short)0);
                            if (employeeInfo.Picture != null)
                            {
                                // The stored bytes are turned into a Base64 string and then
                                // decoded by Base64ToBitmap. With no picture, the bundled
                                // defaultperson drawable is shown.
                                imgLogo.SetImageBitmap(Convert.ToBase64String(employeeInfo.Picture).Base64ToBitmap());
                            }
                            else
                            {
                                imgLogo.SetImageResource(Resource.Drawable.defaultperson);
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        /// <summary>
        /// Saves the bitmap field as the employee's picture. CurrentUser.Picture receives the
        /// Base64 string before any server call. Then either the existing EmployeePicture is loaded
        /// by EmployeePicturePkId, given the new bytes and updated with status MODIFIED, or a new
        /// record is inserted with a fresh PkId, the current user's PkId and status ADDED.
        /// </summary>
        async void SaveImage()
        {
            try
            {
                this.ShowLoading();
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    if (employeeInfo == null)
                    {
                        // Returning inside try still runs finally, so the loading overlay shown
                        // above is closed.
                        return;
                    }
                    EmployeePicture employeePicture = new EmployeePicture();
                    string imageStr = bitmap.BitmapToBase64();
                    ApplicationController.CurrentUser.Picture = imageStr;
                    if (employeeInfo.EmployeePicturePkId.HasValue)
                    {
                        var employee = await businessLogic.GetByPkId("EmployeePicture", employeeInfo.EmployeePicturePkId.Value);
                        // If the lookup returns null, neither the update nor the success
                        // notification happens.
                        if (employee != null)
                        {
                            employeePicture = employee as EmployeePicture;
                            employeePicture.Picture = Convert.FromBase64String(imageStr);
                            employeePicture.Status = EntityStatus.MODIFIED;
                            await businessLogic.Update("EmployeePicture", employeePicture);
                            this.ShowNotificationInfo("Зураг амжилттай солигдлоо", "Амжилттай.");
                        }
                    }
                    else
                    {
                        employeePicture = new EmployeePicture
                        {
                            PkId = EntityUtils.CreateNewPkId(),
                            EmployeePkId = ApplicationController.CurrentUser.PkId,
                            Picture = Convert.FromBase64String(imageStr),
                            Status = EntityStatus.ADDED
                        };
                        await businessLogic.Insert("EmployeePicture", employeePicture);
                        // Storing the new id sends the next save down the update branch and makes
                        // ShowDialog offer the delete button.
                        employeeInfo.EmployeePicturePkId = employeePicture.PkId;
                        this.ShowNotificationInfo("Зураг амжилттай хадгалагдлаа", "Амжилттай.");
                    }
                }
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        /// <summary>
        /// Removes the EmployeePicture row named by employeeInfo.EmployeePicturePkId. It then
        /// clears that id, the cached CurrentUser.Picture and the displayed image, so a later save
        /// inserts a new row. It is reached only from the delete button, which ShowDialog shows
        /// only while that id has a value.
        /// </summary>
        async void DeletePicture()
        {
            try
            {
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    this.ShowLoading();
                    await businessLogic.Delete("EmployeePicture", employeeInfo.EmployeePicturePkId.Value);
                    employeeInfo.EmployeePicturePkId = null;
                    ApplicationController.CurrentUser.Picture = null;
                    imgLogo.SetImageResource(Resource.Drawable.defaultperson);
                    this.ShowNotificationInfo("Зураг амжилттай устгагдлаа", "Амжилттай.");
                }
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
                // The menu is dismissed after success and failure alike.
                dialogMenu.Dismiss();
            }
        }

        /// <summary>
        /// Builds a new bottom dialog on every tap, so its click handlers are attached to fresh
        /// views each time rather than adding up on one dialog.
        /// </summary>
        void ShowDialog()
        {
            dialogMenu = new Dialog(this);
            dialogMenu.SetContentView(Resource.Layout.bottom_sheet_take_a_picture);
            LinearLayout btnTakePhoto = (LinearLayout)dialogMenu.FindViewById(Resource.Id.btnTakePhoto);
            LinearLayout btnChooseFromGallary = (LinearLayout)dialogMenu.FindViewById(Resource.Id.btnChooseFromGallary);
            LinearLayout btnDeletePicture = (LinearLayout)dialogMenu.FindViewById(Resource.Id.btnDeletePicture);
            btnTakePhoto.Click += TakeAPicture;
            btnChooseFromGallary.Click += ChooseAPicture;
            // Delete is offered only when the loaded profile has a stored picture id.
            if (employeeInfo != null && employeeInfo.EmployeePicturePkId.HasValue)
                btnDeletePicture.Visibility = ViewStates.Visible;
            else
                btnDeletePicture.Visibility = ViewStates.Gone;

            btnDeletePicture.Click += (sender, args) => { DeletePicture(); };
            // The window spans the full width, takes its content's height, has a transparent
            // background and is anchored to the bottom with the DialogAnimation style.
            dialogMenu.Window.SetLayout(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
            dialogMenu.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            WindowManagerLayoutParams wmlp = dialogMenu.Window.Attributes;
            wmlp.WindowAnimations = Resource.Style.DialogAnimation;
            wmlp.Gravity = GravityFlags.Bottom;
            wmlp.Flags &= WindowManagerFlags.DimBehind;
            dialogMenu.Show();
        }

        /// <summary>
        /// Starts the camera capture intent with request code 0, which OnActivityResult matches.
        /// Without camera permission it hands off to CheckCameraPermission. The sender and args are
        /// not read, which lets OnRequestPermissionsResult call it with nulls.
        /// </summary>
        private void TakeAPicture(object sender, EventArgs eventArgs)
        {
            try
            {
                if (IsHaveCameraPermission())
                {
                    Intent intent = new Intent(MediaStore.ActionImageCapture);
                    StartActivityForResult(intent, 0);
                }
                else
                {
                    CheckCameraPermission();
                }
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "Алдаа");
            }
        }

        private void ChooseAPicture(object sender, EventArgs eventArgs)
        {
            try
            {
                // Follows the same flow as TakeAPicture, but checks read-storage permission and
                // opens an image chooser with request code 1.
                if (IsHaveFileAccessPermission())
                {
                    Intent = new Intent();
                    Intent.SetType("image/*");
                    Intent.SetAction(Intent.ActionGetContent);
                    StartActivityForResult(Intent.CreateChooser(Intent, "Зураг сонгох"), 1);
                }
                else
                {
                    CheckFileAccessPermission();
                }
            }
            catch (Exception ex)
            {
                this.ShowError(ex, "Алдаа");
            }
        }
        /// <summary>
        /// Images wider than 400 pixels are scaled to width 400 with the aspect ratio kept;
        /// narrower ones are returned unchanged. The ratio is computed in decimal and the height
        /// truncated to int. For example, 1600x1200 gives ratio 0.25 and height 300, so 400x300.
        /// </summary>
        private Bitmap ResizeBitmap(Bitmap bitmapImage)
        {
            int desiredWidth = 400;
            if (bitmapImage.Width > desiredWidth)
            {
                decimal ratio = (decimal)desiredWidth / (decimal)bitmapImage.Width;
                int newHeight = (int)((decimal)bitmapImage.Height * ratio);
                return Bitmap.CreateScaledBitmap(bitmapImage, desiredWidth, newHeight, true);
            }
            return bitmapImage;
        }
        private bool IsHaveCameraPermission()
        {
            return CheckSelfPermission(global::Android.Manifest.Permission.Camera) == Permission.Granted;
        }
        private bool IsHaveFileAccessPermission()
        {
            return CheckSelfPermission(global::Android.Manifest.Permission.ReadExternalStorage) == Permission.Granted;
        }
        /// <summary>
        /// When Android reports that a rationale should be shown, the user is asked whether to open
        /// this app's settings page. Otherwise the camera permission is requested directly with
        /// code 1, which OnRequestPermissionsResult handles.
        /// </summary>
        private void CheckCameraPermission()
        {
            if (ShouldShowRequestPermissionRationale(global::Android.Manifest.Permission.Camera))
            {
                UserInterfaceUtils.ShowQuestion(this, "Камер ашиглах зөвшөөрөл өгөөгүй байна. Идэвхжүүлэх тохиргооны цонх нээх үү? Permissions => Camera",
                    "Камер ашиглах зөвшөөрөл хийгдээгүй байна",
                    () =>
                    {
                        var intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
                        var uri = Android.Net.Uri.FromParts("package", PackageName, null);
                        intent.SetData(uri);
                        // NewTask is added because the settings activity is started from the
                        // application context rather than from this activity.
                        intent.AddFlags(ActivityFlags.NewTask);
                        Android.App.Application.Context.StartActivity(intent);
                    }, null);
            }
            else
            {
                RequestPermissions(new String[] { global::Android.Manifest.Permission.Camera }, 1);
            }
        }
        /// <summary>
        /// Mirrors CheckCameraPermission for read-storage access, using request code 2.
        /// </summary>
        private void CheckFileAccessPermission()
        {
            if (ShouldShowRequestPermissionRationale(global::Android.Manifest.Permission.ReadExternalStorage))
            {
                UserInterfaceUtils.ShowQuestion(this, "Файл руу хандах зөвшөөрөл өгөөгүй байна. Идэвхжүүлэх тохиргооны цонх нээх үү? Permissions => Files and media",
                    "Файл руу хандах зөвшөөрөл хийгдээгүй байна",
                    () =>
                    {
                        var intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
                        var uri = Android.Net.Uri.FromParts("package", PackageName, null);
                        intent.SetData(uri);
                        intent.AddFlags(ActivityFlags.NewTask);
                        Android.App.Application.Context.StartActivity(intent);
                    }, null);
            }
            else
            {
                RequestPermissions(new String[] { global::Android.Manifest.Permission.ReadExternalStorage }, 2);
            }
        }
        /// <summary>
        /// Permission request codes 1 and 2 are separate from the activity result codes 0 and 1
        /// used for the camera and gallery. On a grant the original action is retried at once; on a
        /// denial or an empty result a warning is shown.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == 1)
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    TakeAPicture(null, null);
                }
                else
                {
                    this.ShowNotificationWarning("Камер ашиглахыг зөвшөөрсөнгүй!", "Анхааруулга");
                }
            }
            else if (requestCode == 2)
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    ChooseAPicture(null, null);
                }
                else
                {
                    this.ShowNotificationWarning("Файл руу хандахыг зөвшөөрсөнгүй!", "Анхааруулга");
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }
    }
}
