/*
 * Fills a set of text fields and a logo image with the organization profile fetched from the
 * business layer. InitControls binds every view by its resource name and only then calls LoadData,
 * which writes straight into those fields and so needs them bound first. Both methods catch their
 * own exceptions and report them through UserInterfaceUtils.ShowError, so a failed fetch leaves
 * the fields as they were.
 */
using System;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Android.App.Activity(Label = "Компани", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OrganizationActivity : BaseAppCompatActivity
    {
        private OrganizationModel organization;
        private ImageView imageView;
        private SmartEditText txtName, txtDate, txtBusinessType, txtAddress, txtPhone, txtMission, txtForesight, txtGoal, txtCatchword, txtWealth;

        public OrganizationActivity()
        {
            LayoutName = "organization_info";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                imageView = ResourcesUtils.FindViewById<ImageView>(this, "imageView");
                txtName = ResourcesUtils.FindViewById<SmartEditText>(this, "txtName");
                txtDate = ResourcesUtils.FindViewById<SmartEditText>(this, "txtDate");
                txtBusinessType = ResourcesUtils.FindViewById<SmartEditText>(this, "txtBusinessType");
                txtAddress = ResourcesUtils.FindViewById<SmartEditText>(this, "txtAddress");
                txtPhone = ResourcesUtils.FindViewById<SmartEditText>(this, "txtPhone");
                txtMission = ResourcesUtils.FindViewById<SmartEditText>(this, "txtMission");
                txtForesight = ResourcesUtils.FindViewById<SmartEditText>(this, "txtForesight");
                txtGoal = ResourcesUtils.FindViewById<SmartEditText>(this, "txtGoal");
                txtCatchword = ResourcesUtils.FindViewById<SmartEditText>(this, "txtCatchword");
                txtWealth = ResourcesUtils.FindViewById<SmartEditText>(this, "txtWealth");

                Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

                // LoadData is async void, so this catch only sees exceptions thrown before its
                // first await; later failures are handled inside LoadData itself.
                LoadData();
            }
            catch (Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Алдаа");
            }
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // Replaced by the fetch result; if GetOrganizationInfo returned null, the property
                // reads below would throw and end in the catch with the load-error message.
                organization = new OrganizationModel();
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    organization = await businessLogic.GetOrganizationInfo();
                }

                txtName.Text = organization.OrganizationName;
                txtDate.Text = organization.EstablishedDateString;
                txtBusinessType.Text = organization.BusinessTypeName;
                txtAddress.Text = organization.Address;
                txtPhone.Text = organization.PhoneNumber;
                txtMission.Text = organization.Mission;
                txtForesight.Text = organization.Foresight;
                txtGoal.Text = organization.Goal;
                txtCatchword.Text = organization.Catchword;
                txtWealth.Text = organization.Wealth;
                // A missing logo leaves the image view as it was.
                if (organization.Logo != null)
                {
                    // The raw logo bytes are encoded to Base64 only so they can pass through
                    // ResourcesUtils.Base64ToBitmap, which takes a Base64 string.
                    imageView.SetImageBitmap(ResourcesUtils.Base64ToBitmap(Convert.ToBase64String(organization.Logo)));
                }
            }
            catch (Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // Runs on success and failure alike, so the loading indicator opened above is
                // closed even when the fetch or a field assignment throws.
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
