/*
 * Shows the signed-in user's personal details and lets them be edited and saved. InitControls
 * finds the controls from the layout by string id and sets up the three combo boxes and four code
 * editors. It wires the events, hides Save when the user lacks edit permission, and then calls
 * LoadData. LoadData fetches the EmployeeDetail record, the social-origin list and two constant
 * lists, and copies the values into the controls. BtnSave_Click copies the controls back into that
 * same model object and sends it as an update. The family name is picked on FamilyByNameActivity,
 * which reports back through ItemSelected; that method writes the key straight into the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;

using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using Syncfusion.Android.ComboBox;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// Хувийн мэдээлэл дэлгэц.
    /// </summary>
    [Activity(Label = "Хувийн мэдээлэл", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EmployeeGeneralActivity : BaseAppCompatActivity
    {
        #region [ Private Variables ]
        /// <summary>
        /// Хувийн мэдээлэл модел.
        /// </summary>
        private EmployeeDetail model;

        /// <summary>
        /// Овог.
        /// </summary>
        private FamilyName familyName;

        /// <summary>
        /// Төрсөн огноо.
        /// </summary>
        private SmartDateEdit dteBirthDate;

        /// <summary>
        /// Эрэгтэй.
        /// </summary>
        private RadioButton radio_male;

        /// <summary>
        /// Эмэгтэй.
        /// </summary>
        private RadioButton radio_female;

        /// <summary>
        /// Төрсөн улс.
        /// </summary>
        private CodeEdit cdeBirthCountry;

        /// <summary>
        /// Төрсөн аймаг.
        /// </summary>
        private CodeEdit cdeBirthAimag;

        /// <summary>
        /// Төрсөн сум.
        /// </summary>
        private CodeEdit cdeBirthSoum;

        /// <summary>
        /// Үндэстэн.
        /// </summary>
        private CodeEdit cdeNationality;

        /// <summary>
        /// Төрсөн газар.
        /// </summary>
        private SmartEditText txeBirthPlace;

        /// <summary>
        /// Нийгмийн даатгалын дугаар.
        /// </summary>
        private SmartEditText txeNddNumber;

        /// <summary>
        /// Эрүүл мэндийн даатгалын дугаар.
        /// </summary>
        private SmartEditText txeEmdNumber;

        /// <summary>
        /// гадаадын хүний паспорт.
        /// </summary>
        private SmartEditText txePassportNumber;

        /// <summary>
        /// Жолооны үнэмлэх.
        /// </summary>
        private SmartEditText txeDriverNumber;

        /// <summary>
        /// Овог.
        /// </summary>
        private SmartEditText txeFamilyName;

        /// <summary>
        /// Хөгжлийн бэрхшээлтэй эсэх.
        /// </summary>
        private CheckBox chkIsImpairment;

        /// <summary>
        /// Нийгмийн гарал үүсэл.
        /// </summary>
        private SfComboBox cmbSocialOrigin;

        /// <summary>
        /// Цусны бүлэг.
        /// </summary>
        private SfComboBox cmbBloodType;

        /// <summary>
        /// Хамаарал.
        /// </summary>
        private SfComboBox cmbRelationshipType;

        /// <summary>
        /// Хадгалах.
        /// </summary>
        private SmartButton btnSave;
        #endregion

        /// <summary>
        /// Хувийн мэдээлэл дэлгэц.
        /// </summary>
        public EmployeeGeneralActivity()
        {
            // Layout name kept by the base activity; the string ids looked up in InitControls have
            // to exist in this layout.
            this.LayoutName = "employee_general";
        }

        #region [ EVENTS ]

        /// <summary>
        /// Хадгалах дарах үедэх event.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Event.</param>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            // Because the handler is async void, nothing outside it observes its exceptions, so
            // every failure, including one from the awaited update, has to be caught here.
            try
            {
                // The loading indicator comes first, and the finally block closes it on every
                // path, including the early return below.
                UserInterfaceUtils.ShowLoading(this);

                // model is null only if the loaded record was not an EmployeeDetail; in that case
                // nothing is saved and no message appears.
                if (model == null)
                {
                    return;
                }

                model.BirthDate = this.dteBirthDate.DateTime;

                // Gender is stored as a single letter; with neither radio checked it becomes an
                // empty string, which LoadData's switch maps back to no radio checked.
                if (radio_female.Checked)
                {
                    model.Gender = "F";
                }
                else if (radio_male.Checked)
                {
                    model.Gender = "M";
                }
                else
                {
                    model.Gender = string.Empty;
                }

                // Each code editor supplies the key of its current lookup value rather than its
                // display text.
                model.BirthCountryPkId = this.cdeBirthCountry.GetPkId();
                model.BirthAimagPkId = this.cdeBirthAimag.GetPkId();
                model.BirthSoumPkId = this.cdeBirthSoum.GetPkId();
                model.BirthPlace = this.txeBirthPlace.Text;
                model.NationalityPkId = this.cdeNationality.GetPkId();
                model.NDDNumber = this.txeNddNumber.Text;
                model.EMDNumber = this.txeEmdNumber.Text;
                model.ForeignPassportNumber = this.txePassportNumber.Text;
                model.DriverLicenseNumber = this.txeDriverNumber.Text;

                // Impairment is stored as "Y" or "N"; LoadData checks only for "Y", so any other
                // stored value shows as unchecked.
                if (chkIsImpairment.Checked)
                {
                    model.IsImpairment = "Y";
                }
                else
                {
                    model.IsImpairment = "N";
                }

                // A combo value is copied only when something is selected; with no selection, the
                // model keeps the value it was loaded with.
                if (cmbSocialOrigin.SelectedValue != null)
                {
                    // SelectedValue is the SocialOrigin PkId, because of SelectedValuePath in
                    // LoadData, so it is converted to a long key.
                    model.SocialOriginPkId = Convert.ToInt64(this.cmbSocialOrigin.SelectedValue);
                }

                if (cmbBloodType.SelectedValue != null)
                {
                    // For the two constant combos, the selected value is the constant's Value
                    // string (SelectedValuePath "Value").
                    model.BloodType = Convert.ToString(this.cmbBloodType.SelectedValue);
                }

                if (cmbRelationshipType.SelectedValue != null)
                {
                    model.RelationshipType = Convert.ToString(this.cmbRelationshipType.SelectedValue);
                }

                // The record is marked as modified before it is passed to Update under the
                // "EmployeeDetail" entity name.
                model.Status = EntityStatus.MODIFIED;

                // The business-logic object is disposed once the update finishes; the success
                // notice is reached only if the awaited update did not throw.
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    await businessLogic.Update("EmployeeDetail", model);
                }

                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай хадгалалаа", "Амжилттай.");
            }
            catch (Exception ex)
            {
                // Any failure while copying or updating shows this error instead of the success
                // notice; the model keeps the values already copied into it.
                UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Төрсөн аймаг глобал код бө шүүх.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Event.</param>
        private void cdeBirthAimag_Filled(object sender, EventArgs e)
        {
            // Restricts the soum lookup to the chosen aimag. For example, an aimag key of 12 gives
            // the criteria "AimagPkId = 12". The empty catch drops any error and leaves the
            // previous criteria in place.
            try
            {
                this.cdeBirthSoum.SolmeVik.Criteria = "AimagPkId = " + this.cdeBirthAimag.PkId.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Төрсөн аймаг цэвэрлэх.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Event.</param>
        private void CdeBirthAimag_Cleared(object sender, EventArgs e)
        {
            // Clearing the aimag also clears the soum, so a soum from a different aimag does not
            // stay selected.
            this.cdeBirthSoum.Clear();
        }

        /// <summary>
        /// Owog дарах.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Event.</param>
        private void TxeFamilyName_Click(object sender, EventArgs e)
        {
            // The picker gets this instance's ItemSelected through a static member before it
            // starts; that is the only link back here for the chosen family name.
            FamilyByNameActivity.ItemSelected = ItemSelected;
            ActivityUtils.StartActivity(typeof(FamilyByNameActivity), this);
        }
        #endregion

        #region [ Methods ]

        /// <summary>
        /// Controls.
        /// </summary>
        public override void InitControls()
        {
            // If any step throws, a general error is shown and the remaining steps, including
            // LoadData, are skipped.
            try
            {
                base.InitControls();

                // Each control is looked up by its string id in the layout; a wrong id leaves that
                // field unset.
                this.dteBirthDate = this.FindViewById<SmartDateEdit>("dteBirthDate");
                this.radio_male = this.FindViewById<RadioButton>("radio_male");
                this.radio_female = this.FindViewById<RadioButton>("radio_female");
                this.cdeBirthCountry = this.FindViewById<CodeEdit>("cdeBirthCountry");
                this.cdeBirthAimag = this.FindViewById<CodeEdit>("cdeBirthAimag");
                this.cdeBirthSoum = this.FindViewById<CodeEdit>("cdeBirthSoum");
                this.txeBirthPlace = this.FindViewById<SmartEditText>("txeBirthPlace");
                this.txeFamilyName = this.FindViewById<SmartEditText>("txeFamilyName");
                this.cdeNationality = this.FindViewById<CodeEdit>("cdeNationality");
                this.cmbSocialOrigin = this.FindViewById<SfComboBox>("cmbSocialOrigin");
                this.txeNddNumber = this.FindViewById<SmartEditText>("txeNddNumber");
                this.txeEmdNumber = this.FindViewById<SmartEditText>("txeEmdNumber");
                this.txePassportNumber = this.FindViewById<SmartEditText>("txePassportNumber");
                this.txeDriverNumber = this.FindViewById<SmartEditText>("txeDriverNumber");
                this.cmbBloodType = this.FindViewById<SfComboBox>("cmbBloodType");
                this.cmbRelationshipType = this.FindViewById<SfComboBox>("cmbRelationshipType");
                this.chkIsImpairment = this.FindViewById<CheckBox>("chkIsImpairment");

                this.btnSave = this.FindViewById<SmartButton>("btnSave");

                // Keeps the soft keyboard hidden when the screen opens.
                this.Window.SetSoftInputMode(SoftInput.StateHidden);

                // All three combo boxes get the same item heights, indicator size and "Сонгоно
                // уу." placeholder.
                this.cmbSocialOrigin.DropDownFooterViewHeight = 30;
                this.cmbSocialOrigin.DropDownHeaderViewHeight = 30;
                this.cmbSocialOrigin.DropDownItemHeight = 30;
                this.cmbSocialOrigin.IndicatorTextSize = 20;
                this.cmbSocialOrigin.Watermark = "Сонгоно уу.";

                this.cmbBloodType.DropDownFooterViewHeight = 30;
                this.cmbBloodType.DropDownHeaderViewHeight = 30;
                this.cmbBloodType.DropDownItemHeight = 30;
                this.cmbBloodType.IndicatorTextSize = 20;
                this.cmbBloodType.Watermark = "Сонгоно уу.";

                this.cmbRelationshipType.DropDownFooterViewHeight = 30;
                this.cmbRelationshipType.DropDownHeaderViewHeight = 30;
                this.cmbRelationshipType.DropDownItemHeight = 30;
                this.cmbRelationshipType.IndicatorTextSize = 20;
                this.cmbRelationshipType.Watermark = "Сонгоно уу.";

                // Each code editor is given the id of the lookup it searches.
                this.cdeBirthCountry.SolmeVik.CodeEditId = "MobileCountry";
                this.cdeBirthAimag.SolmeVik.CodeEditId = "MobileAimag";
                this.cdeBirthSoum.SolmeVik.CodeEditId = "MobileSoum";
                this.cdeNationality.SolmeVik.CodeEditId = "MobileNationality";

                // These two handlers keep the soum editor consistent with the aimag editor: its
                // lookup is filtered by the chosen aimag and cleared when the aimag is cleared.
                this.cdeBirthAimag.Filled += this.cdeBirthAimag_Filled;
                this.cdeBirthAimag.Cleared += this.CdeBirthAimag_Cleared;

                this.btnSave.Click += this.BtnSave_Click;

                // Only the Save button depends on the permission; the fields stay editable, but
                // without it nothing on this screen can be saved.
                if (ApplicationUtils.HasPermission("EmployeeGeneral", "Edit"))
                {
                    this.btnSave.Visibility = ViewStates.Visible;
                }
                else
                {
                    this.btnSave.Visibility = ViewStates.Gone;
                }

                this.txeFamilyName.Click += this.TxeFamilyName_Click;

                // LoadData runs last, because it writes into every control bound above.
                this.LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Өгөгдөл татах.
        /// </summary>
        protected override async void LoadData()
        {
            // The method is async void, so load errors are caught and shown here; finally closes
            // the loading indicator even after the early return.
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // The model and family name start as empty objects. If no record is found, the
                // screen keeps this empty model.
                this.model = new EmployeeDetail();
                var socialOrigins = new List<SocialOrigin>();
                var bloodTypes = new List<Constant>();
                var relationshipTypes = new List<Constant>();
                this.familyName = new FamilyName();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The record key is the signed-in user's key, or 0 when that key is null.
                    var employeeDetial = await businessLogic.GetByPkId("EmployeeDetail", ApplicationController.DbConnectionInfo.LoggedUserPkId.GetValueOrDefault());

                    // Social origins come through the business logic, while blood types and
                    // relationship types come from application constants.
                    var resultSocialOrigin = await businessLogic.GetAll("SocialOrigin", string.Empty, string.Empty, true);
                    socialOrigins = resultSocialOrigin.Cast<SocialOrigin>().ToList();

                    var resultBloodType = ApplicationUtils.GetConstant("BloodType");
                    bloodTypes = resultBloodType.Cast<Constant>().ToList();

                    var resultRelationshipType = ApplicationUtils.GetConstant("RelationshipType");
                    relationshipTypes = resultRelationshipType.Cast<Constant>().ToList();

                    // Without a record the method returns here, before the combo lists are
                    // assigned and before any control is filled; the model stays the empty
                    // EmployeeDetail created above.
                    if (employeeDetial == null)
                    {
                        return;
                    }

                    // If the result is not an EmployeeDetail, the cast gives null and the next
                    // line throws, which is shown as a load error.
                    this.model = employeeDetial as EmployeeDetail;

                    if (this.model.FamilyNamePkId != null)
                    {
                        // The family name is fetched separately only to show its Name; the model
                        // still holds just the key.
                        var employer = await businessLogic.GetByPkId("FamilyName", (long)this.model.FamilyNamePkId);
                        this.familyName = employer as FamilyName;
                        this.txeFamilyName.Text = this.familyName.Name;
                    }
                }

                // Social origins are shown by Name and selected by PkId, which matches the long
                // conversion on save. The two constant lists are selected by their Value string.
                this.cmbSocialOrigin.DisplayMemberPath = "Name";
                this.cmbSocialOrigin.SelectedValuePath = "PkId";
                this.cmbSocialOrigin.DataSource = socialOrigins;
                this.cmbSocialOrigin.ComboBoxMode = ComboBoxMode.Append;

                this.cmbBloodType.DisplayMemberPath = "Name";
                this.cmbBloodType.SelectedValuePath = "Value";
                this.cmbBloodType.DataSource = bloodTypes;
                this.cmbBloodType.ComboBoxMode = ComboBoxMode.Append;

                this.cmbRelationshipType.DisplayMemberPath = "Name";
                this.cmbRelationshipType.SelectedValuePath = "Value";
                this.cmbRelationshipType.DataSource = relationshipTypes;
                this.cmbRelationshipType.ComboBoxMode = ComboBoxMode.Append;

                // Any Gender value other than "F" or "M", including empty, leaves both radios
                // unchecked.
                switch (this.model.Gender)
                {
                    case "F":
                        this.radio_female.Checked = true;
                        break;

                    case "M":
                        this.radio_male.Checked = true;
                        break;

                    default:
                        break;
                }

                // A combo is preselected only when the model has a value; otherwise its
                // placeholder shows.
                if (this.model.SocialOriginPkId != null)
                {
                    this.cmbSocialOrigin.SelectedValue = this.model.SocialOriginPkId;
                }

                if (!string.IsNullOrEmpty(this.model.BloodType))
                {
                    this.cmbBloodType.SelectedValue = this.model.BloodType;
                }

                if (!string.IsNullOrEmpty(this.model.RelationshipType))
                {
                    this.cmbRelationshipType.SelectedValue = this.model.RelationshipType;
                }

                this.txeNddNumber.Text = this.model.NDDNumber; 
                this.txeEmdNumber.Text = this.model.EMDNumber; 
                this.txePassportNumber.Text = this.model.ForeignPassportNumber;
                this.txeDriverNumber.Text = this.model.DriverLicenseNumber;

                // Only "Y" checks the box; the box is never explicitly unchecked here and keeps
                // its layout default.
                if (this.model.IsImpairment == "Y")
                {
                    this.chkIsImpairment.Checked = true;
                }

                this.dteBirthDate.EditValue = this.model.BirthDate; 
                // A null key is passed as 0 to FillByPkId.
                this.cdeBirthCountry.FillByPkId(this.model.BirthCountryPkId == null ? 0 : (long)this.model.BirthCountryPkId);
                this.cdeBirthAimag.FillByPkId(this.model.BirthAimagPkId == null ? 0 : (long)this.model.BirthAimagPkId);
                this.cdeBirthSoum.FillByPkId(this.model.BirthSoumPkId == null ? 0 : (long)this.model.BirthSoumPkId);
                this.cdeNationality.FillByPkId(this.model.NationalityPkId == null ? 0 : (long)this.model.NationalityPkId);
                this.txeBirthPlace.Text = this.model.BirthPlace;
            }
            catch (Exception ex)
            {
                // Any failure during loading shows this message; the controls keep whatever was
                // filled before the error.
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Овог сонгосны дараа.
        /// </summary>
        /// <param name="familyName">Овог.</param>
        public void ItemSelected(FamilyName familyName)
        {
            // Called back from FamilyByNameActivity. It updates both the shown name and the model
            // key, but the key is stored only when Save is pressed.
            this.txeFamilyName.Text = familyName.Name;
            this.model.FamilyNamePkId = familyName.PkId;
        }
        #endregion
    }
}
