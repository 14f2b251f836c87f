/*
 * Android screen for one employee wish document: it creates, shows, edits or deletes it, copying
 * between the form and a Wishlist model. The overrides share the wishlist and employee fields and
 * the Models dictionary. SetModel turns service results into models. FillControls (existing
 * record) or ClearControls (new record) fill the form. FillModel copies the form back into the
 * Wishlist before saving. LoadInfo loads the current user's employee record and the status list;
 * each of LoadData, ClearControls and FillControls awaits it before using either. An "isEditable"
 * intent value decides whether the form can be changed and whether save and delete appear.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using static Android.Views.View;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Хүсэл", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WishlistActivity : DocumentActivity
    {
        private bool isEditable;
        private Wishlist wishlist;
        private Entity.Employee employee;

        private SmartDateEdit dteDocumentDate;
        private SmartEditText txtDescription;
        private Syncfusion.Android.ComboBox.SfComboBox cmbStatus;
        private SmartButton btnSave;
        private Button btnDelete;
        private LinearLayout llDelete, llSaveDelete;

        #region Constructors

        public WishlistActivity()
        {
            // The same DocumentType string is written into the saved wishlist and passed to
            // DeleteDocument.
            LayoutName = "wishlist_line";
            DocumentType = "Wishlist";
        }

        #endregion
        #region GenericActivity

        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            // Registers an empty Wishlist so the cast in FillModel has an object to fill when
            // SetModel has not replaced it with a loaded record.
            Models.Add("Wishlist", new Wishlist());
        }

        /// <summary>
        /// Prepare service results while calling services
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="model"></param>
        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "Wishlist")
            {
                // Takes the first element of the returned list and round-trips it through its
                // string form to get a typed Wishlist.
                Models[modelName] = JsonConvert.DeserializeObject<Wishlist>((model as List<object>)[0].ToString());
            }
            else if (modelName == "DocumentAttachFile")
            {
                // The attachment model is only replaced when the service returned a non-empty
                // list, so an empty result leaves the earlier model in place.
                if (model is List<object> && (model as List<object>).Count > 0)
                {
                    Models[modelName] = JsonConvert.DeserializeObject<DocumentAttachFile>((model as List<object>)[0].ToString());
                }
            }
            else
            {
                // Every other model name falls back to the base handling.
                base.SetModel(modelName, model);
            }
        }
        /// <summary>
        /// Application-ны дэлгэцэнд ашиглагдаж байгаа хувьсагчуудыг FENVOTRO Framework-оос мэдэгдүүлэх
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            // Controls-уудыг тодорхойлж авах
            llDelete = ResourcesUtils.FindViewById<LinearLayout>(this, "llDelete");
            llSaveDelete = ResourcesUtils.FindViewById<LinearLayout>(this, "llSaveDelete");
            dteDocumentDate = ResourcesUtils.FindViewById<SmartDateEdit>(this, "dteDocumentDate");
            txtDescription = ResourcesUtils.FindViewById<SmartEditText>(this, "txtDescription");
            cmbStatus = ResourcesUtils.FindViewById<Syncfusion.Android.ComboBox.SfComboBox>(this, "cmbStatus");
            btnDelete = ResourcesUtils.FindViewById<Button>(this, "btnDelete");
            btnSave = ResourcesUtils.FindViewById< SmartButton>(this, "btnSave");

            Window.SetSoftInputMode(SoftInput.StateHidden);

            // The status combo is display-only: disabled, with zero-height drop-down items; its
            // value is only set from code.
            cmbStatus.Enabled = false;
            isEditable = Intent.GetObject<bool>("isEditable");
            cmbStatus.DropDownItemHeight = 0;

            // Editable mode shows delete and save. Read-only mode disables the inputs and hides
            // the whole save/delete row instead.
            if (isEditable)
            {
                llDelete.Visibility = ViewStates.Visible;
                btnSave.Visibility = ViewStates.Visible;

                btnSave.Text = "Хадгалах";
            }
            else
            {
                dteDocumentDate.Enabled = false;
                txtDescription.Enabled = false;
                txtDescription.Enabled = false;

                llSaveDelete.Visibility = ViewStates.Gone;
            }

            // Event-үүдийг холбох
            btnDelete.Click += BtnDelete_Click;
            btnSave.Click += BtnSave_Click;
        }

        /// <summary>
        /// Used for a new document. Because it is async void, errors are caught and shown here
        /// rather than reaching the caller.
        /// </summary>
        public override async void ClearControls()
        {
            try
            {
                // Awaited first so the status list is bound before "NewWishlist" is selected
                // below, and employee is set before FillModel reads it.
                await LoadInfo();

                wishlist = new Wishlist();
                // A record that has not been saved yet has nothing to delete.
                llDelete.Visibility = ViewStates.Gone;
                dteDocumentDate.EditValue = DateTime.Now;
                btnSave.Text = "Хадгалах";
                txtDescription.Text = string.Empty;
                // Only selects something if "NewWishlist" matches a Value in the WishlistStatus
                // constants.
                cmbStatus.SelectedValue = "NewWishlist";

                base.ClearControls();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        protected override async void FillControls()
        {
            try
            {
                // Held true only while the header fields are copied, and cleared before the
                // awaited load.
                ActionInProgress = true;
                wishlist = (Wishlist)Models["Wishlist"];
                DocumentDate = wishlist.DocumentDate;
                DocumentNumber = wishlist.DocumentNumber;
                DocumentDesc = wishlist.DocumentDesc;
                dteDocumentDate.EditValue = DocumentDate;
                txtDescription.Text = wishlist.Description;

                ActionInProgress = false;

                await LoadInfo();
                // Set after LoadInfo because the combo's DataSource is only assigned there, so the
                // stored status can now match an item.
                cmbStatus.SelectedValue = wishlist.DocumentStatus;
                base.FillControls();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Controls-уудын validation шалгана
        /// </summary>
        /// <returns>True: Validation OK, False: Алдаатай</returns>
        public override bool ValidateControls()
        {
            bool result = base.ValidateControls();

            // A description is required. The result only becomes false here, so a failure from the
            // base check is never turned back to true.
            if (string.IsNullOrEmpty(txtDescription.Text))
            {
                result = false;

                UserInterfaceUtils.ShowNotificationWarning(this, "Хүсэлтээ бичнэ үү.", "Анхааруулга");
            }

            return result;
        }
        /// <summary>
        /// Exceptions are shown to the user instead of thrown, so the caller continues even if
        /// filling failed.
        /// </summary>
        public override void FillModel()
        {
            try
            {
                base.FillModel();
                var document = (Document)Models["Document"];
                wishlist = (Wishlist)Models["Wishlist"];
                wishlist.DocumentPkId = PkId;
                wishlist.DocumentDate = dteDocumentDate.DateTime;
                wishlist.DocumentNumber = DocumentNumber;
                wishlist.DocumentType = DocumentType;
                wishlist.DocumentDesc = DocumentDesc;
                wishlist.Description = txtDescription.Text;
                // employee comes from LoadInfo; these ids tie the wish to the user's organization,
                // department and position.
                wishlist.OrganizationPkId = employee.OrganizationPkId;
                wishlist.DepartmentPkId = employee.DepartmentPkId;
                wishlist.PositionPkId = employee.PositionPkId;
                wishlist.EmployeePkId = employee.PkId;
                wishlist.WishListType = "Wishlist";
                // Stores the Value of the selected WishlistStatus constant, since
                // SelectedValuePath is "Value".
                wishlist.DocumentStatus = cmbStatus.SelectedValue.ToString();
                // Add mode marks the entity ADDED; any other entry mode marks it MODIFIED.
                wishlist.Status = EntryMode == EntryMode.Add ? EntityStatus.ADDED : EntityStatus.MODIFIED;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        protected override async void LoadData()
        {
            // Awaited before the base load, so the employee and status list exist before the base
            // continues.
            await LoadInfo();
            base.LoadData();
        }
        /// <summary>
        /// Shows a loading indicator, looks up the Employee whose PkId is the logged-in user's,
        /// then binds the WishlistStatus constants to the combo (Name shown, Value stored). Errors
        /// are shown, and the indicator is closed in finally on either path.
        /// </summary>
        public async Task LoadInfo()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                employee = new Entity.Employee();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    var result = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId);
                    // The "as" cast leaves employee null if the result is not an Entity.Employee.
                    employee = result as Entity.Employee;
                }

                List<Constant> constants = ApplicationUtils.GetConstant("WishlistStatus");
                cmbStatus.DisplayMemberPath = "Name";
                cmbStatus.SelectedValuePath = "Value";
                cmbStatus.DataSource = constants;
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

        #endregion
        #region Buttons Click

        /// <summary>
        /// Finish is reached only when validation passes and the awaited Save completes without
        /// throwing; otherwise the screen stays open.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateControls())
                {
                    await Save();
                    Finish();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Asks for confirmation first. The delete itself runs inside the callback, which has its
        /// own try/catch because exceptions from that async lambda do not reach the outer catch.
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт", async () =>
                {

                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        using (var businessLogic = new DocumentBusinessLogic())
                        {
                            // Deletes by the current document's PkId and DocumentType, then shows
                            // a success notice.
                            await businessLogic.DeleteDocument(PkId, DocumentType);
                            UserInterfaceUtils.ShowNotificationInfo(this, string.Format("Амжилттай устгагдлаа."), "Амжилттай.");
                        }

                        // Closes the screen only after the delete call has returned.
                        Finish();
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                }, null);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }


        #endregion
    }
}
