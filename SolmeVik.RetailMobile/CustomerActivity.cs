/*
 * Edits one Customer record on a form built on BaseInfoActivity. Each override calls its base step
 * first and then adds the customer-specific fields. InitControls binds the views, and
 * ClearControls resets the form. FillControls copies Model into the views, and FillModel copies
 * the views back, covering registry number, phone, address, person or organization type and
 * customer group. ValidateControls reports the first missing required value, either code, name or
 * group, and returns false.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Харилцагч", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class CustomerActivity : BaseInfoActivity
    {
        private SmartEditText txtId, txtName, txtRegistryNumber, txtPhoneNumber, txtAddress;
        private RadioButton rbPerson, rbOrganization;
        private CodeEdit cdeCustomerGroup;
        /// <summary>
        /// Maps the radio buttons to the IsCitizen code: "P" for person, "O" for organization, and
        /// an empty string when neither is checked.
        /// </summary>
        private string OrganizationType
        {
            get
            {
                if (rbPerson.Checked) return "P";
                if (rbOrganization.Checked) return "O";
                return "";
            }
        }

        public CustomerActivity()
        {
            ActivityId = "Customer";
            LayoutName = "Customer";
            ModelName = "Customer";
            ModelType = typeof(Customer);
        }

        public override void InitControls()
        {
            base.InitControls();

            txtId = FindViewById<SmartEditText>(Resource.Id.txtId);
            txtName = FindViewById<SmartEditText>(Resource.Id.txtName);
            txtRegistryNumber = FindViewById<SmartEditText>(Resource.Id.txtRegistryNumber);
            txtPhoneNumber = FindViewById<SmartEditText>(Resource.Id.txtPhoneNumber);
            txtAddress = FindViewById<SmartEditText>(Resource.Id.txtAddress);
            var rgType = FindViewById<RadioGroup>(Resource.Id.rgType);
            rbPerson = FindViewById<RadioButton>(Resource.Id.rbPerson);
            rbOrganization = FindViewById<RadioButton>(Resource.Id.rbOrganization);
            cdeCustomerGroup = FindViewById<CodeEdit>(Resource.Id.cdeCustomerGroup);
            cdeCustomerGroup.SolmeVik.CodeEditId = "MobileCustomerGroup";
        }

        public override void ClearControls()
        {
            base.ClearControls();

            txtRegistryNumber.Text = string.Empty;
            txtPhoneNumber.Text = string.Empty;
            txtAddress.Text = string.Empty;

            // A cleared form defaults to organization, not person.
            rbPerson.Checked = false;
            rbOrganization.Checked = true;
            cdeCustomerGroup.Clear();
        }

        protected override void FillControls()
        {
            base.FillControls();

            var customer = Model as Customer;

            txtRegistryNumber.Text = customer.RegistryNumber;
            txtPhoneNumber.Text = customer.Mobile;
            txtAddress.Text = customer.Address;

            // Any IsCitizen value other than "P" shows as organization, including "O", null or an
            // empty string.
            if (customer.IsCitizen == "P")
            {
                rbPerson.Checked = true;
            }
            else
            {
                rbOrganization.Checked = true;
            }

            // The group is loaded only when the picker holds no selection (PkId 0), so a group
            // already chosen on screen is kept. A null CustomerGroupPkId is passed as 0.
            if (cdeCustomerGroup.PkId == 0) cdeCustomerGroup.FillByPkId(customer.CustomerGroupPkId.GetValueOrDefault());
        }

        protected override void FillModel()
        {
            base.FillModel();

            var customer = Model as Customer;

            customer.RegistryNumber = txtRegistryNumber.Text;
            customer.Mobile = txtPhoneNumber.Text;
            customer.Address = txtAddress.Text;
            // Comes from the radio buttons, so it is "P", "O" or empty.
            customer.IsCitizen = OrganizationType;
            customer.CustomerGroupPkId = cdeCustomerGroup.GetPkId();
        }

        public override bool ValidateControls()
        {
            // The checks form an else-if chain, so only the first problem is warned about: an
            // empty code, then an empty name, then a group that does not exist.
            bool isValid = true;
            if (string.IsNullOrEmpty(txtId.Text))
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Харилцагчийн код оруулна уу!", "Анхааруулга");
                isValid = false;
            }
            else if (string.IsNullOrEmpty(txtName.Text))
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Харилцагчийн нэр оруулна уу!", "Анхааруулга");
                isValid = false;
            }
            else if (!cdeCustomerGroup.IsExists)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Харилцагчийн бүлэг сонгоно уу!", "Анхааруулга");
                isValid = false;
            }

            return isValid;
        }
    }
}
