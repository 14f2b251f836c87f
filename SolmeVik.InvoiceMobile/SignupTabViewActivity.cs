using System;
using Android.App;
using Android.Content.PM;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using Syncfusion.Android.TabView;

namespace SolmeVik.InvoiceMobile
{
    /// <summary>
    /// Бүртгүүлэх: утасны дугаар, баталгаажуулах код, байгууллагын мэдээлэл ба нууц үг
    /// </summary>
    [Activity(Label = "Бүртгүүлэх"
           , ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize
           , WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class SignupTabViewActivity : BaseAppCompatActivity
    {
        #region Controls

        private SmartEditText txtPhone;
        private SmartEditText txtValidation;
        private SmartEditText txtRegistryNumber;
        private SmartEditText txtCompanyName;
        private SmartEditText txtEmail;

        private TextInputEditText txtPasswordNew;
        private TextInputEditText txtPasswordConfirm;

        private SfTabView tabView;

        private SmartButton btnSubmit;

        #endregion

        /// <summary>
        /// The base class receives the layout name "ui_signup" through LayoutName.
        /// </summary>
        public SignupTabViewActivity()
        {
            LayoutName = "ui_signup";
        }

        public override void InitControls()
        {
            base.InitControls();

            tabView = ResourcesUtils.FindViewById<SfTabView>(this, "sfTabView");

            txtPhone = ResourcesUtils.FindViewById<SmartEditText>(this, "txtPhone");
            txtValidation = ResourcesUtils.FindViewById<SmartEditText>(this, "txtValidation");
            txtRegistryNumber = ResourcesUtils.FindViewById<SmartEditText>(this, "txtRegistryNumber");
            txtCompanyName = ResourcesUtils.FindViewById<SmartEditText>(this, "txtCompanyName");
            txtEmail = ResourcesUtils.FindViewById<SmartEditText>(this, "txtEmail");
            txtPasswordNew = ResourcesUtils.FindViewById<TextInputEditText>(this, "txtPasswordNew");
            txtPasswordConfirm = ResourcesUtils.FindViewById<TextInputEditText>(this, "txtPasswordConfirm");

            // Zero tab height, zero visible headers and no swiping hide the tab strip. The only
            // way between steps is BtnSubmit_Click, which changes SelectedIndex.
            tabView.TabHeight = 0;

            var layout1 = ResourcesUtils.FindViewById<LinearLayout>(this, "linearLayout1");
            var layout2 = ResourcesUtils.FindViewById<LinearLayout>(this, "linearLayout2");
            var layout3 = ResourcesUtils.FindViewById<LinearLayout>(this, "linearLayout3");

            // The three step layouts are made visible here because they become tab content,
            // whatever visibility the layout file gives them.
            layout1.Visibility = layout2.Visibility = layout3.Visibility = ViewStates.Visible;

            // The order of these Add calls fixes the step indexes 0, 1 and 2 that BtnSubmit_Click
            // checks.
            tabView.Items.Add(new SfTabItem() { Title = "Бүртгэл-Утасны дугаар", Content = layout1 });
            tabView.Items.Add(new SfTabItem() { Title = "Бүртгэл-Баталгаажуулах", Content = layout2 });
            tabView.Items.Add(new SfTabItem() { Title = "Бүртгэл-Байгууллага", Content = layout3 });

            tabView.VisibleHeaderCount = 0;
            tabView.EnableSwiping = false;

            btnSubmit = ResourcesUtils.FindViewById<SmartButton>(this, "btnSubmit");
            btnSubmit.Click += BtnSubmit_Click;
        }

        /// <summary>
        /// Moves the wizard forward one step per click. It is async void, so every failure must be
        /// caught here. A failed step closes the loading indicator and leaves SelectedIndex
        /// unchanged, so the user stays on that step.
        /// </summary>
        private async void BtnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                if (tabView.SelectedIndex == 0)
                {
                    // Appending string.Empty turns a null Text into "", so the check cannot throw.
                    // Only the length is tested: "99112233" passes, while "9911 223" is also 8
                    // characters and passes.
                    if (((txtPhone.Text + string.Empty).Length) != 8)
                    {
                        UserInterfaceUtils.ShowNotificationWarning(this, "Утасны дугаар буруу байна.", "Анхааруулга");
                        return;
                    }

                    UserInterfaceUtils.ShowLoading(this);

                    // The server-side phone check must succeed before any registration request is
                    // sent. On failure the method returns without advancing.
                    using (var businessLogic = new InvoiceMobileBusinessLogic())
                    {
                        var response = await businessLogic.IsValidPhoneNumber(txtPhone.Text);
                        if (!response.Success)
                        {
                            UserInterfaceUtils.CloseLoading();
                            UserInterfaceUtils.ShowNotificationWarning(this, response.Message, "Анхааруулга");
                            return;
                        }
                    }

                    using (var authenticationLogic = new AuthenticationLogic())
                        await authenticationLogic.RegisterRequest(txtPhone.Text);

                    UserInterfaceUtils.CloseLoading();
                    tabView.SelectedIndex++;
                }
                else if (tabView.SelectedIndex == 1)
                {
                    // The code is not checked locally. A rejected code has to surface as an
                    // exception from ValidateRequest to keep the user on this step.
                    UserInterfaceUtils.ShowLoading(this);
                    using (var authenticationLogic = new AuthenticationLogic())
                        await authenticationLogic.ValidateRequest(txtPhone.Text, txtValidation.Text);

                    UserInterfaceUtils.CloseLoading();
                    tabView.SelectedIndex++;

                    // The last step saves instead of advancing, so the button label changes here.
                    btnSubmit.Text = "Бүртгүүлэх";
                }
                else if (tabView.SelectedIndex == 2)
                {
                    // Save is async void and is not awaited. It handles its own errors, and the
                    // index stays at 2 whatever the outcome.
                    Save();
                }

                // The activity title follows the step the index now points to. After step 2 it
                // keeps the last step's title.
                this.Title = tabView.Items[tabView.SelectedIndex].Title;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.CloseLoading();
                UserInterfaceUtils.ShowNotificationError(this, ex);
            }
        }

        /// <summary>
        /// Validation runs in a fixed order and stops at the first failure: registry and name, then
        /// email, then password length, then confirmation.
        /// </summary>
        private async void Save()
        {
            try
            {
                if (string.IsNullOrEmpty(txtRegistryNumber.Text) || string.IsNullOrEmpty(txtCompanyName.Text))
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Байгууллагын регистр, нэрээ оруулна уу.", "Анхааруулга");
                    return;
                }

                // A null email becomes "" before validation.
                if (!InvoiceUtils.IsValidEmailAddress(txtEmail.Text + string.Empty))
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Та имэйл хаягаа зөв оруулна уу.", "Анхааруулга");
                    return;
                }

                // Passwords of at least 3 characters pass: "abc" is accepted and "ab" is rejected.
                if (txtPasswordNew.Text.Length < 3)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Нууц үгийн урт 3-аас их байх шаардлагатай.", "Анхааруулга");
                    return;
                }

                // Ordinal, case-sensitive comparison.
                if (txtPasswordNew.Text != txtPasswordConfirm.Text)
                {
                    UserInterfaceUtils.ShowNotificationWarning(this, "Давтах нууц үг тохирохгүй байна.", "Анхааруулга");
                    return;
                }

                UserInterfaceUtils.ShowLoading(this);

                // The phone number fills both Mobile and PhoneNumber, and the company name fills
                // both Name and CompanyName. RegisterSystemName is null when no application config
                // is loaded.
                using (var businessLogic = new InvoiceMobileBusinessLogic())
                    await businessLogic.SaveUser(new UserModel
                    {
                        Mobile = txtPhone.Text,
                        PhoneNumber = txtPhone.Text,
                        Password = txtPasswordNew.Text,
                        Name = txtCompanyName.Text,
                        CompanyName = txtCompanyName.Text,
                        RegistryNumber = txtRegistryNumber.Text,
                        Email = txtEmail.Text,
                        RegisterSystemName = ApplicationController.CurrentApplicationConfig?.ProductName,
                        CreatedDate = DateTime.Now
                    });

                UserInterfaceUtils.CloseLoading();
                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай бүртгэгдлээ. Утасны дугаар, нууц үгээрээ нэвтэрнэ үү.", "Амжилттай.");
                // The activity closes only after SaveUser completes. On an exception the form
                // stays open with its entered values.
                Finish();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.CloseLoading();
                UserInterfaceUtils.ShowNotificationError(this, ex);
            }
        }
    }
}
