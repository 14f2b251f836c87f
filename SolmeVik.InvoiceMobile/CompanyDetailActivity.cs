/*
 * Shows the organization held in InvoiceUtils.CurrentOrganization on a form, lets the user edit
 * email and address, pick or clear stamp and logo images, and save everything through
 * InvoiceMobileBusinessLogic.UpdateUser. InitControls wires the views, and FillControls copies the
 * organization into them on every resume. Tapping an image starts a picker under one shared
 * request code, and the isImg field records which image the result belongs to. OnActivityResult
 * then scales the returned bitmap into bitmapStamp or bitmapLogo. A separate password dialog
 * validates its three fields and calls ChangePasswordDialog on the business logic, then opens the
 * login screen.
 */
using System;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;

using SolmeVik.Droid.Core;

using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity;

using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;

using static Android.Views.View;
using Android.Support.V4.App;
using Android.Support.V7.App;
using static Android.Graphics.Bitmap;
using static Android.Provider.MediaStore.Images;

namespace SolmeVik.InvoiceMobile
{
    /// <summary>
    /// Handling these configuration changes itself keeps the activity from being recreated on
    /// rotation or keyboard changes, so the picked bitmaps and isImg survive them;
    /// StateAlwaysHidden keeps the soft keyboard closed when the window gains focus.
    /// </summary>
    [Activity(Label = "Байгууллагын мэдээлэл", ConfigurationChanges = (ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize), WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class CompanyDetailActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Request code shared by both image pickers; OnActivityResult tells stamp from logo by
        /// isImg, not by this code.
        /// </summary>
        public static readonly int pickImageId = 1000;

        private SmartEditText etMobile;
        private SmartEditText txtCompany;
        private SmartEditText txtEmail;
        private SmartEditText txtAddress;
        private SmartEditText txtRegistryNumber;
        private ImageView imgStamp;
        private ImageView imgLogo;
        private ImageButton ibStampClear;
        private ImageButton ibLogoClear;
        private SmartButton btnSave;
        private SmartButton sbChangePassword;
        private CheckBox chkIsVatPayer;

        /// <summary>
        /// Current stamp and logo images; null means no image, which SbSave_Click refuses to save.
        /// </summary>
        private Bitmap bitmapStamp;
        private Bitmap bitmapLogo;
        /// <summary>
        /// Target of the next picker result: 1 is the stamp, 2 the logo; any other value makes
        /// OnActivityResult store nothing.
        /// </summary>
        private short isImg;
        public CompanyDetailActivity()
        {
            ActivityId = "CompanyDetail";
            LayoutName = "companydetail";
        }

        public override void InitControls()
        {
            this.btnSave = this.FindViewById<SmartButton>(Resource.Id.btnSave);
            this.sbChangePassword = this.FindViewById<SmartButton>(Resource.Id.sbChangePassword);
            this.txtCompany = this.FindViewById<SmartEditText>(Resource.Id.txtCompany);
            this.etMobile = this.FindViewById<SmartEditText>(Resource.Id.etMobile);
            this.txtEmail = this.FindViewById<SmartEditText>(Resource.Id.txtEmail);
            this.txtAddress = this.FindViewById<SmartEditText>(Resource.Id.txtAddress);
            this.txtRegistryNumber = this.FindViewById<SmartEditText>(Resource.Id.txtRegistryNumber);
            this.chkIsVatPayer = this.FindViewById<CheckBox>(Resource.Id.chkIsVatPayer);
            this.imgStamp = this.FindViewById<ImageView>(Resource.Id.imgStamp);
            this.imgLogo = this.FindViewById<ImageView>(Resource.Id.imgLogo);

            // Only email and address are left editable below, yet SbSave_Click still copies every
            // field, read-only ones included, back into the organization.
            this.btnSave.SetBackgroundTint("@color/brandColor");
            this.btnSave.Click += SbSave_Click;

            this.imgStamp.Click += this.btnStampGallery_Click;
            this.imgLogo.Click += this.btnLogoGallery_Click;

            ibStampClear = FindViewById<ImageButton>(Resource.Id.ibStampClear);
            ibLogoClear = FindViewById<ImageButton>(Resource.Id.ibLogoClear);

            this.txtCompany.Enabled = false;
            this.txtAddress.Enabled = true;
            this.txtEmail.Enabled = true;
            this.txtRegistryNumber.Enabled = false;
            this.chkIsVatPayer.Enabled = false;
            this.etMobile.Enabled = false;
            this.ibStampClear.Click += ibStampClear_Click;
            this.ibLogoClear.Click += ibLogoClear_Click;

            this.sbChangePassword.Click += SbChangePassword_Click;
        }

        /// <summary>
        /// Opens the gallery with ACTION_PICK on the external images collection, after marking the
        /// result as the stamp.
        /// </summary>
        private void btnStampGallery_Click(object sender, EventArgs e)
        {
            try
            {
                isImg = 1;
                Intent intent1 = new Intent();
                intent1.SetAction(Intent.ActionPick);
                intent1.SetDataAndType(MediaStore.Images.Media.ExternalContentUri, "image/*");
                StartActivityForResult(intent1, pickImageId);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Marks the result as the logo and asks for any image content through a system chooser.
        /// The request is built on the activity's own Intent property.
        /// </summary>
        private void btnLogoGallery_Click(object sender, EventArgs e)
        {
            try
            {
                isImg = 2;
                Intent = new Intent();
                Intent.SetType("image/*");
                Intent.SetAction(Intent.ActionGetContent);
                StartActivityForResult(Intent.CreateChooser(Intent, "Зураг сонгох"), pickImageId);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Applies a picker result to the image chosen by isImg. Picker results arrive with
        /// pickImageId and a content URI; results with request code 0 carry a Bitmap in the "data"
        /// extra instead.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == pickImageId && resultCode == Result.Ok && data != null && data.Data != null)
            {
                Android.Net.Uri selectedImageUri = data.Data;
                // The picked image is first decoded at full size from the content resolver.
                Bitmap bitmapImage = this.GetBitmap(selectedImageUri);

                var width = 300;
                var height = 300;
                // Scaled to exactly 300x300 with no filtering, so a non-square image is stretched.
                var scaledBitmap = CreateScaledBitmap(bitmapImage, width, height, false);

                if (isImg == 1)
                {
                    bitmapStamp = scaledBitmap;
                    imgStamp.SetImageBitmap(scaledBitmap);
                }
                else if (isImg == 2)
                {
                    // The logo is decoded again from the URI and passed through ResizeBitmap,
                    // which keeps its aspect ratio, instead of using the 300x300 copy.
                    bitmapLogo = ResizeBitmap(MediaStore.Images.Media.GetBitmap(ContentResolver, data.Data));
                    imgLogo.SetImageBitmap(bitmapLogo);
                }
            }
            else if (requestCode == 0 && resultCode == Result.Ok && data != null)
            {
                try
                {
                    // Reads the Bitmap stored in the "data" extra. Here both stamp and logo get
                    // the 300x300 stretch; only an IOException is caught and written to the
                    // console.
                    Bitmap photo = (Bitmap)data.Extras.Get("data");
                    var width = 300;
                    var height = 300;
                    var scaledBitmap = CreateScaledBitmap(photo, width, height, false);

                    if (isImg == 1)
                    {
                        bitmapStamp = scaledBitmap;
                        imgStamp.SetImageBitmap(scaledBitmap);
                    }
                    else if (isImg == 2)
                    {
                        bitmapLogo = scaledBitmap;
                        imgLogo.SetImageBitmap(scaledBitmap);
                    }
                }
                catch (IOException ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// Caps the width at 400 and keeps the aspect ratio, using decimal math with the height
        /// truncated by the int cast. For example, 1000x750 gives a ratio of 0.4 and becomes
        /// 400x300 with filtering on. Images 400 wide or narrower come back unchanged as the same
        /// instance.
        /// </summary>
        private Bitmap ResizeBitmap(Bitmap bitmapImage)
        {
            int maxWidth = 400;
            if (bitmapImage.Width > maxWidth)
            {
                decimal wRatio = (decimal)maxWidth / (decimal)bitmapImage.Width;
                int destHeight = (int)((decimal)bitmapImage.Height * wRatio);
                return CreateScaledBitmap(bitmapImage, maxWidth, destHeight, true);
            }

            return bitmapImage;
        }

        /// <summary>
        /// Decodes the full-size image behind the URI through MediaStore and the activity's content
        /// resolver.
        /// </summary>
        private Bitmap GetBitmap(Android.Net.Uri uriImage)
        {
            Bitmap mBitmap = null;
            mBitmap = MediaStore.Images.Media.GetBitmap(this.ContentResolver, uriImage);
            return mBitmap;
        }

        /// <summary>
        /// Runs on every resume, so fields and images are refilled from CurrentOrganization each
        /// time the screen comes back to the foreground.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            FillControls();
        }

        /// <summary>
        /// Does nothing when there is no current organization. Formatting with "{0}" turns a null
        /// property into an empty string rather than passing null to the view.
        /// </summary>
        protected override void FillControls()
        {
            if (InvoiceUtils.CurrentOrganization != null)
            {
                txtRegistryNumber.Text = string.Format("{0}", InvoiceUtils.CurrentOrganization.RegistryNumber);
                txtEmail.Text = string.Format("{0}", InvoiceUtils.CurrentOrganization.Email);
                txtCompany.Text = string.Format("{0}", InvoiceUtils.CurrentOrganization.Name);
                txtAddress.Text = string.Format("{0}", InvoiceUtils.CurrentOrganization.Address);
                etMobile.Text = string.Format("{0}", InvoiceUtils.CurrentOrganization.Mobile);
                // The checkbox is ticked only when IsVatPayer equals EntityStatus.YES; any other
                // value leaves it unticked.
                chkIsVatPayer.Checked = InvoiceUtils.CurrentOrganization.IsVatPayer == EntityStatus.YES;
                if (InvoiceUtils.CurrentOrganization.FinancialStamp != null)
                {
                    // The stored images are byte arrays. They are encoded to Base64 and decoded
                    // into a Bitmap by ResourcesUtils, and only when the array is non-null;
                    // otherwise the current bitmap field and view are left as they are.
                    this.bitmapStamp = ResourcesUtils.Base64ToBitmap(Convert.ToBase64String(InvoiceUtils.CurrentOrganization.FinancialStamp));
                    imgStamp.SetImageBitmap(this.bitmapStamp);
                }
                if (InvoiceUtils.CurrentOrganization.Logo != null)
                {
                    this.bitmapLogo = ResourcesUtils.Base64ToBitmap(Convert.ToBase64String(InvoiceUtils.CurrentOrganization.Logo));
                    imgLogo.SetImageBitmap(this.bitmapLogo);
                }
            }
        }

        private void SbChangePassword_Click(object sender, EventArgs e)
        {
            try
            {
                ChangePasswordDialog();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Clearing sets bitmapStamp to null, which blocks saving until a new stamp is picked.
        /// </summary>
        private void ibStampClear_Click(object sender, EventArgs e)
        {
            try
            {
                imgStamp.SetImageBitmap(null);
                this.bitmapStamp = null;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Clearing sets bitmapLogo to null, which blocks saving until a new logo is picked.
        /// </summary>
        private void ibLogoClear_Click(object sender, EventArgs e)
        {
            try
            {
                imgLogo.SetImageBitmap(null);
                this.bitmapLogo = null;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Checks email, address, stamp and logo in that order and stops at the first one missing,
        /// before the loading indicator is shown. Because the handler is async void, all failures
        /// are caught here and shown as errors.
        /// </summary>
        private async void SbSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(this.txtEmail.Text))
                {
                    UserInterfaceUtils.ShowWarning(this, "Та и-мэйл хаягаа оруулна уу.", "Анхааруулга");
                    return;
                }

                if (string.IsNullOrEmpty(this.txtAddress.Text))
                {
                    UserInterfaceUtils.ShowWarning(this, "Та хаягаа оруулна уу.", "Анхааруулга");
                    return;
                }

                if (this.bitmapStamp == null)
                {
                    UserInterfaceUtils.ShowWarning(this, "Та тамганы зургаа оруулна уу.", "Анхааруулга");
                    return;
                }

                if (this.bitmapLogo == null)
                {
                    UserInterfaceUtils.ShowWarning(this, "Та логоны зургаа оруулна уу.", "Анхааруулга");
                    return;
                }
                UserInterfaceUtils.ShowLoading(this);
                using (InvoiceMobileBusinessLogic businessLogic = new InvoiceMobileBusinessLogic())
                {
                    // CurrentOrganization is updated in memory before UpdateUser is awaited, so it
                    // holds the new values even if the server call throws.
                    InvoiceUtils.CurrentOrganization.RegistryNumber = txtRegistryNumber.Text;
                    InvoiceUtils.CurrentOrganization.Name = txtCompany.Text;
                    InvoiceUtils.CurrentOrganization.Email = this.txtEmail.Text;
                    InvoiceUtils.CurrentOrganization.Mobile = etMobile.Text;
                    InvoiceUtils.CurrentOrganization.Address = this.txtAddress.Text;
                    InvoiceUtils.CurrentOrganization.IsVatPayer = this.chkIsVatPayer.Checked ? EntityValue.YES : EntityValue.NO;
                    // Each bitmap is turned into Base64 by ResourcesUtils and back into bytes. The
                    // same conversion runs again for the UpdateUser arguments.
                    InvoiceUtils.CurrentOrganization.FinancialStamp = Convert.FromBase64String(ResourcesUtils.BitmapToBase64(this.bitmapStamp));
                    InvoiceUtils.CurrentOrganization.Logo = Convert.FromBase64String(ResourcesUtils.BitmapToBase64(this.bitmapLogo));
                    await businessLogic.UpdateUser(txtRegistryNumber.Text, this.txtCompany.Text, this.txtEmail.Text, etMobile.Text, this.txtAddress.Text, this.chkIsVatPayer.Checked, Convert.FromBase64String(ResourcesUtils.BitmapToBase64(this.bitmapStamp)), Convert.FromBase64String(ResourcesUtils.BitmapToBase64(this.bitmapLogo)));
                    UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгаллаа.", "Амжилттай.");
                    // The activity closes only after UpdateUser completes without an exception.
                    this.Finish();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг хадгалах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Builds a non-cancelable dialog from the passworddialog layout, so back presses and
        /// outside taps do not close it. It can close only through the close and cancel buttons or
        /// the confirm handler.
        /// </summary>
        private void ChangePasswordDialog()
        {
            Dialog dlog = new Dialog(this);
            dlog.RequestWindowFeature(1);
            dlog.SetContentView(Resource.Layout.passworddialog);
            dlog.SetCancelable(false);
            dlog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            Button closeDialog = dlog.FindViewById<Button>(Resource.Id.bnt_dialog_close);
            SmartButton edit = dlog.FindViewById<SmartButton>(Resource.Id.confirmPassword);
            SmartButton cancel = dlog.FindViewById<SmartButton>(Resource.Id.cancelPassword);
            TextInputEditText etOldPassword = dlog.FindViewById<TextInputEditText>(Resource.Id.etOldPassword);
            TextInputEditText etPassword = dlog.FindViewById<TextInputEditText>(Resource.Id.etPassword);
            TextInputEditText etConfirmPassword = dlog.FindViewById<TextInputEditText>(Resource.Id.etConfirmPassword);
            closeDialog.Click += delegate
            {
                dlog.Dismiss();
            };
            cancel.Click += delegate
            {
                dlog.Dismiss();
            };

            // The dialog is dismissed before validation, so after any warning the user must reopen
            // it and type all three fields again.
            edit.Click += async delegate
            {
                dlog.Dismiss();
                if (string.IsNullOrEmpty(etOldPassword.Text))
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Хуучин нууц үгээ оруулна уу!", "Анхааруулга");
                    return;
                }

                if (string.IsNullOrEmpty(etPassword.Text))
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Шинэ нууц үгээ оруулна уу!", "Анхааруулга");
                    return;
                }

                if (string.IsNullOrEmpty(etConfirmPassword.Text))
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Шинэ нууц үгээ дахин оруулна уу!", "Анхааруулга");
                    return;
                }

                // Plain string comparison: the new password and its confirmation must match
                // exactly, including case and whitespace.
                if (etPassword.Text != etConfirmPassword.Text)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Давтан оруулсан нууц үг шинэ нууц үгтэй ижилхэн байх ёстой!", "Анхааруулга");
                    return;
                }
                try
                {
                    UserInterfaceUtils.ShowLoading(this);
                    using (InvoiceMobileBusinessLogic businessLogic = new InvoiceMobileBusinessLogic())
                    {
                        // Sends the old password and the confirmation, which equals the new
                        // password by this point. On success the login screen is opened.
                        await businessLogic.ChangePasswordDialog(etOldPassword.Text, etConfirmPassword.Text);
                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай нууц үг солигдлоо.", "Амжилттай.");
                        ActivityUtils.StartActivity<LoginActivity>(this, null);
                    }
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг хадгалах боломжгүй байна.");
                }
                finally
                {
                    UserInterfaceUtils.CloseLoading();
                }
            };

            dlog.Show();
        }

        /// <summary>
        /// Activity.OnTouchEvent receives only touches that no view consumed, so tapping empty
        /// space hides the keyboard while the default handling still runs.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            CloseKeyboard();
            return base.OnTouchEvent(e);
        }

        /// <summary>
        /// Hides the soft keyboard using the decor view's window token with no flags, whatever view
        /// has focus.
        /// </summary>
        private void CloseKeyboard()
        {
            InputMethodManager inputMethodManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(this.Window.DecorView.WindowToken, 0);
        }
    }
}
