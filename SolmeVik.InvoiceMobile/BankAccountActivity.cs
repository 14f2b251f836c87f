/*
 * Edit form for one bank account of the current organization. The constructor tells the base info
 * activity which layout, model name and entity type to use. InitControls binds the views,
 * FillControls sets the bank picker from the model, and FillModel copies the organization and the
 * chosen bank back onto the model. ValidateControls blocks saving until a bank and an account
 * number are given. Touches that reach the activity itself hide the soft keyboard.
 */
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using System;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;

namespace SolmeVik.InvoiceMobile
{
    [Activity(Label = "Дансны мэдээлэл",
        ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize,
        WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class BankAccountActivity : BaseInfoActivity
    {
        private CodeEdit cdeBank;
        private SmartEditText txtId;
        private SmartEditText txtName;

        private SmartButton btnSave;
        
        public BankAccountActivity()
        {
            // Uses the same ActivityId string as BankAccountListActivity.
            ActivityId = "BankAccountList";
            LayoutName = "add_bank";
            ModelName = "BankAccount";
            ModelType = typeof(BankAccount);
        }

        public static Action OnClosed { get; internal set; }

        public override void InitControls()
        {
            base.InitControls();

            txtId = FindViewById<SmartEditText>(Resource.Id.txtId);
            txtName = FindViewById<SmartEditText>(Resource.Id.txtName);
            cdeBank = FindViewById<CodeEdit>(Resource.Id.cde_bank);
            // Points the code picker at the Bank lookup; FillByPkId and GetPkId below set and read
            // its selection by primary key.
            cdeBank.CodeEditId = "Bank";

            btnSave = FindViewById<SmartButton>(Resource.Id.btnSave);
            btnSave.SetBackgroundTint("@color/brandColor");
        }

        protected override void FillControls()
        {
            base.FillControls();

            var data = Model as BankAccount;

            // Runs after the base fill; the bank picker is set separately from the model's
            // BankPkId.
            cdeBank.FillByPkId((long)data.BankPkId);
        }

        protected override void FillModel()
        {
            try
            {
                base.FillModel();

                var data = (BankAccount)Model;

                // Stamped after base.FillModel, so the current organization's key and name
                // overwrite any value the base fill set on these two properties.
                data.OrganizationPkId = InvoiceUtils.CurrentOrganization.PkId;
                data.Name = InvoiceUtils.CurrentOrganization.Name;

                data.BankPkId = cdeBank.GetPkId();
            }
            catch (Exception ex)
            {
                // Errors are shown rather than rethrown, so the model keeps whatever fields were
                // set before the failure.
                ex.ShowError(this);
            }
        }

        public override bool ValidateControls()
        {
            bool valid = base.ValidateControls();

            // Runs only if the base checks passed and stops at the first failure. A bank PkId of 0
            // means no bank is picked, and it is checked before the account number, so at most one
            // warning shows per attempt.
            if (valid && cdeBank.PkId == 0)
            {
                valid = false;
                UserInterfaceUtils.ShowWarning(this, "Банк хоосон байж болохгүй!", "Анхааруулга");
            }
            else if (valid && txtId.Length() == 0)
            {
                valid = false;
                UserInterfaceUtils.ShowWarning(this, "Дансны дугаар хоосон байж болохгүй!", "Анхааруулга");
            }
            return valid;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Activity.OnTouchEvent receives touches that no child view consumed, such as taps on
            // empty space; these dismiss the keyboard before normal handling.
            this.CloseKeyboard();
            return base.OnTouchEvent(e);
        }
        private void CloseKeyboard()
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
            imm.HideSoftInputFromWindow(Window.DecorView.WindowToken, 0);
        }

    }
}
