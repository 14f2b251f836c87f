/*
 * Screen where a user asks for a password reset by entering an employee code, prefilled from the
 * launching intent's "UserId" value. InitControls binds the text field and the reset card and
 * wires the card's click to the handler. The handler checks that the field is not empty and passes
 * the code to the business logic's ResetUserPassword. It treats the returned text as success only
 * if it contains a marker word; then it shows an info notice and closes the screen. Any other text
 * is shown to the user as a warning.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using Google.Android.Material.TextField;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using System;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Нууц үг сэргээх", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PasswordResetActivity : BaseAppCompatActivity
    {
        TextInputEditText txtUser;
        CardView btnReset;
        public PasswordResetActivity()
        {
            // Names the layout resource whose views InitControls looks up by string id.
            LayoutName = "ui_reset_password";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();
                btnReset = this.FindViewById<CardView>("btnReset");
                txtUser = this.FindViewById<TextInputEditText>("txtUser");
                txtUser.Text = Intent.GetObject<string>("UserId");

                btnReset.Click += BtnReset_Click;

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private async void BtnReset_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    if (string.IsNullOrEmpty(txtUser.Text))
                    {
                        UserInterfaceUtils.ShowNotificationWarning(this, "Ажилтны кодоо оруулна уу!", "Анхааруулга");
                        return;
                    }
                    var message = await businessLogic.ResetUserPassword(txtUser.Text);
                    // Success is judged only by this substring, so an error or any other reply
                    // text falls through to the warning branch.
                    if (message.Contains("Амжилттай"))
                    {
                        UserInterfaceUtils.ShowNotificationInfo(this, string.Format("Таны нууц үгийг таны мэйл хаягруу илгээлээ", message), "Амжилттай.");
                        Finish();
                    }
                    else
                        UserInterfaceUtils.ShowNotificationWarning(this, message, "Анхааруулга");
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Нууц үг өөрчлөх боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
