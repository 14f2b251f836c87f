/*
 * Three-step password recovery screen: the user enters a phone number, then a validation code,
 * then a new password. The steps are tabs of a tab view whose headers are hidden and whose swiping
 * is off, so the submit button is the only way forward. Its handler reads the selected tab index
 * to pick the step and moves to the next tab on success. The phone number from the first step is
 * reused by the later server calls. The last step changes the password with an empty old password
 * and closes the screen.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Views;
using Android.Views.InputMethods;

using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.FENVOTRO.BusinessLogic;
using Syncfusion.Android.DataForm;
using Syncfusion.Android.TabView;

namespace SolmeVik.InvoiceMobile
{
    /// <summary>
    /// StateAlwaysHidden keeps the soft keyboard closed when the screen appears. The listed
    /// configuration changes do not recreate the activity, so the current step and the typed text
    /// survive a rotation.
    /// </summary>
    [Activity(Label = "Нууц үг сэргээх"
           , ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize

           , WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class RecoveryPasswordActivity : BaseAppCompatActivity
    {
        #region Controls

        private SmartEditText txtPhone;
        private SmartEditText txtValidation;

        /// <summary>
        /// The old password field is looked up but hidden in InitControls, because recovery sends
        /// no old password.
        /// </summary>
        private TextInputEditText txtPasswordOld;
        private TextInputEditText txtPasswordNew;
        private TextInputEditText txtPasswordConfirm;

        private SfTabView tabView;

        private SmartButton btnSubmit;
        private SmartImageView btnPasswordReveal;

        #endregion

        #region Variables

        /// <summary>
        /// Tracks whether the three password fields currently show plain text; the reveal button
        /// flips it.
        /// </summary>
        private bool passwordVisible = false;

        #endregion
        public RecoveryPasswordActivity()
        {
            LayoutName = "ui_recoverypassword";
        }
        public override void InitControls()
        {
            base.InitControls();

            tabView = ResourcesUtils.FindViewById<SfTabView>(this, "sfTabView");

            txtPhone = ResourcesUtils.FindViewById<SmartEditText>(this, "txtPhone");
            txtValidation = ResourcesUtils.FindViewById<SmartEditText>(this, "txtValidation");
            txtPasswordOld = ResourcesUtils.FindViewById<TextInputEditText>(this, "txtPasswordOld");
            txtPasswordNew = ResourcesUtils.FindViewById<TextInputEditText>(this, "txtPasswordNew");
            txtPasswordConfirm = ResourcesUtils.FindViewById<TextInputEditText>(this, "txtPasswordConfirm");

            txtPasswordOld.Visibility = ViewStates.Gone;
            // A zero header height, VisibleHeaderCount 0 and disabled swiping together hide the
            // tab navigation from the user.
            tabView.TabHeight = 0;

            var layout1 = ResourcesUtils.FindViewById<LinearLayout>(this, "linearLayout1");
            var layout2 = ResourcesUtils.FindViewById<LinearLayout>(this, "linearLayout2");
            var layout3 = ResourcesUtils.FindViewById<LinearLayout>(this, "linearLayout3");

            // The three panels are made visible before they are handed to the tabs as content.
            layout1.Visibility = layout2.Visibility = layout3.Visibility = ViewStates.Visible;

            // The order of these Add calls must match the indexes 0, 1 and 2 checked in
            // BtnSubmit_Click.
            tabView.Items.Add(new SfTabItem() { Title = "Бүртгэл-Утасны дугаар", Content = layout1 });
            tabView.Items.Add(new SfTabItem() { Title = "Бүртгэл-Баталгаажуулах", Content = layout2 });
            tabView.Items.Add(new SfTabItem() { Title = "Нууц үг солих", Content = layout3 });

            tabView.VisibleHeaderCount = 0;
            tabView.EnableSwiping = false;

            btnPasswordReveal = ResourcesUtils.FindViewById<SmartImageView>(this, "btnPasswordReveal");
            btnPasswordReveal.SetColorFilter(new PorterDuffColorFilter(new Color(ContextCompat.GetColor(this, Resource.Color.colorPrimaryDark)), PorterDuff.Mode.SrcAtop));
            btnPasswordReveal.Click += BtnPasswordReveal_Click;

            btnSubmit = ResourcesUtils.FindViewById<SmartButton>(this, "btnSubmit");
            btnSubmit.Click += BtnSubmit_Click;
        }

        private void DataForm_AutoGeneratingDataFormItem(object sender, AutoGeneratingDataFormItemEventArgs e)
        {
            if (e.DataFormItem == null)
                return;

            // Cancels generated form items whose Order is below 7 or exactly 8, so items with
            // Order 7, and 9 or higher, are kept.
            if (e.DataFormItem.Order < 7 || e.DataFormItem.Order == 8)
                e.Cancel = true;
        }

        private async void BtnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                if (tabView.SelectedIndex == 0)
                {
                    // Appending string.Empty makes null text count as length 0. Only exactly 8
                    // characters pass, so the 7-digit "9911223" is rejected.
                    if (((txtPhone.Text + string.Empty).Length) != 8)
                    {
                        UserInterfaceUtils.ShowNotificationWarning(this, "Утасны дугаар буруу байна.", "Анхааруулга");
                        return;
                    }

                    UserInterfaceUtils.ShowLoading(this);

                    using (var businessLogic = new InvoiceMobileBusinessLogic())
                    {
                        var response = await businessLogic.CheckExistsPhone(txtPhone.Text);
                        // A failed phone check closes the loading indicator, shows the server's
                        // message and stays on step 0.
                        if (!response.Success)
                        {
                            UserInterfaceUtils.CloseLoading();
                            UserInterfaceUtils.ShowNotificationWarning(this, response.Message, "Анхааруулга");
                            return;
                        }
                    }

                    // The registration request is sent only after the phone check succeeds. An
                    // exception here skips the tab change and is reported by the catch below.
                    using (var authenticationLogic = new AuthenticationLogic())
                        await authenticationLogic.RegisterRequest(txtPhone.Text);

                    UserInterfaceUtils.CloseLoading();
                    tabView.SelectedIndex++;
                }
                else if (tabView.SelectedIndex == 1)
                {
                    UserInterfaceUtils.ShowLoading(this);
                    // A validation failure surfaces as an exception and keeps the user on step 1.
                    // Success moves to step 2 and relabels the button to save.
                    using (var authenticationLogic = new AuthenticationLogic())
                        await authenticationLogic.ValidateRequest(txtPhone.Text, txtValidation.Text);

                    UserInterfaceUtils.CloseLoading();
                    tabView.SelectedIndex++;

                    btnSubmit.Text = "Хадгалах";
                }
                else if (tabView.SelectedIndex == 2)
                {
                    // Save is async void and is not awaited, so it handles its own failures and
                    // the title update below runs at once.
                    Save();
                }

                // The title follows the selected tab; the early returns above skip this and leave
                // the title unchanged.
                this.Title = tabView.Items[tabView.SelectedIndex].Title;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.CloseLoading();
                UserInterfaceUtils.ShowNotificationError(this, ex);
            }
        }

        /// <summary>
        /// Switches all three password fields together between hidden and visible input types and
        /// swaps the eye icon; the same tint is applied in both states.
        /// </summary>
        private void BtnPasswordReveal_Click(object sender, EventArgs e)
        {
            if (passwordVisible)
            {
                btnPasswordReveal.SetImageResource(Resource.Drawable.eye);
                btnPasswordReveal.SetColorFilter(new PorterDuffColorFilter(new Color(ContextCompat.GetColor(this, Resource.Color.colorPrimaryDark)), PorterDuff.Mode.SrcAtop));
                txtPasswordOld.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                txtPasswordNew.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                txtPasswordConfirm.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            }
            else
            {
                btnPasswordReveal.SetImageResource(Resource.Drawable.ic_eye_off);
                btnPasswordReveal.SetColorFilter(new PorterDuffColorFilter(new Color(ContextCompat.GetColor(this, Resource.Color.colorPrimaryDark)), PorterDuff.Mode.SrcAtop));
                txtPasswordOld.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationVisiblePassword;
                txtPasswordNew.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationVisiblePassword;
                txtPasswordConfirm.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationVisiblePassword;
            }

            // Puts the cursor at the end of the confirmation text after its input type changes.
            txtPasswordConfirm.SetSelection(txtPasswordConfirm.Text.Length);
            passwordVisible = !passwordVisible;
        }

        private async void Save()
        {
            try
            {
                // Rejects new passwords shorter than 3 characters: "ab" fails and "abc" passes.
                if (txtPasswordNew.Text.Length < 3)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Нууц үгийн урт 3-аас их байх шаардлагатай.", "Анхааруулга");
                    return;
                }

                // Exact, case-sensitive comparison of the two entries.
                if (txtPasswordNew.Text != txtPasswordConfirm.Text)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Давтах нууц үг тохирохгүй байна.", "Анхааруулга");
                    return;
                }

                UserInterfaceUtils.ShowLoading(this);

                // The old password and the last argument are sent empty, and the phone number from
                // step 0 identifies the account.
                using (var businessLogic = new InvoiceMobileBusinessLogic())
                    await businessLogic.ChangePassword(txtPhone.Text, string.Empty, txtPasswordNew.Text, string.Empty);

                UserInterfaceUtils.CloseLoading();
                UserInterfaceUtils.ShowNotificationInfo(this, "Нууц үг амжилттай солигдлоо.", "Амжилттай.");
                // The screen closes only after the change call returns without an exception.
                Finish();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.CloseLoading();
                UserInterfaceUtils.ShowNotificationError(this, ex);
            }
        }

        /// <summary>
        /// Touches that reach the activity, rather than being consumed by a view, hide the keyboard
        /// before the normal handling runs.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            CloseKeyboard();
            return base.OnTouchEvent(e);
        }

        private void CloseKeyboard()
        {
            var inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // Uses the decor view's window token so the keyboard is hidden whichever field has
            // focus.
            inputManager.HideSoftInputFromWindow(Window.DecorView.WindowToken, HideSoftInputFlags.None);
        }
    }
}
