/*
 * Shows and edits one petition document: a Wishlist record with WishListType "Petition", a
 * description, a date, a read-only status and at most one attached file. The DocumentActivity base
 * drives the lifecycle. This class registers the Wishlist model and deserializes the Wishlist and
 * DocumentAttachFile models from JSON in SetModel. It copies them into the controls in
 * FillControls, or resets the controls in ClearControls, and copies the controls back into the
 * models in FillModel. LoadInfo fetches the current user's Employee record and the status list,
 * and FillModel reads that employee, so LoadInfo has to complete first. The attachment is kept in
 * the attachFile field, and its Status is set by upload, clear and FillModel.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Syncfusion.Android.ComboBox;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Application;
using Newtonsoft.Json;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.Droid.Core;
using Microsoft.Win32.SafeHandles;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using Android.Content;
using Android.Provider;
using Android.Widget;
using System.IO;
using Android.Net;
using Android;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Өргөдөл", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PetitionActivity : DocumentActivity
    {
        /// <summary>
        /// Read from the launching Intent in InitControls. When false, the inputs are disabled, the
        /// save/delete bar is hidden, and FillControls also hides the upload and clear buttons.
        /// </summary>
        bool isEditable;
        /// <summary>
        /// The petition being edited. ClearControls resets it to a new instance, and FillControls
        /// and FillModel re-read it from Models["Wishlist"].
        /// </summary>
        Wishlist wishlist;
        /// <summary>
        /// Set by LoadInfo and read by FillModel for the organization, department, position and
        /// employee keys. It is null until LoadInfo has run.
        /// </summary>
        Employee employee;
        /// <summary>
        /// The single attachment; a null field or null FileData means no file. Its Status is ADDED
        /// for a file never stored (PkId 0), MODIFIED for a replaced stored file, and DELETED for a
        /// cleared stored file.
        /// </summary>
        DocumentAttachFile attachFile;

        SmartDateEdit dteDocumentDate;
        SmartEditText txtDescription;
        SmartTextView txtFileName;
        SfComboBox cmbStatus;

        SmartButton btnSave, btnUpload, btnDownload, btnClear;
        Button btnDelete;
        LinearLayout llDelete, llSaveDelete;

        /// <summary>
        /// Sets the layout resource name and the document type. DocumentType is also written into
        /// the wishlist and attachment in FillModel and passed to DeleteDocument.
        /// </summary>
        public PetitionActivity()
        {
            LayoutName = "petition_line";
            DocumentType = "Wishlist";
        }

        /// <summary>
        /// Registers an empty Wishlist under the key that SetModel replaces and FillControls and
        /// FillModel read.
        /// </summary>
        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            Models.Add("Wishlist", new Wishlist());
        }

        /// <summary>
        /// Models arrive as lists whose first element is JSON; only that element is deserialized. A
        /// Wishlist list must have at least one element, or the indexer throws. Other model names
        /// fall through to the base class.
        /// </summary>
        protected override void SetModel(string modelName, object model)
        {
            if (modelName == "Wishlist")
                Models[modelName] = JsonConvert.DeserializeObject<Wishlist>((model as List<object>)[0].ToString());
            else if (modelName == "DocumentAttachFile")
            {
                // An empty or non-list attachment model is skipped instead of indexed, so no
                // DocumentAttachFile entry is written for it here.
                if (model is List<object> && (model as List<object>).Count > 0)
                    Models[modelName] = JsonConvert.DeserializeObject<DocumentAttachFile>((model as List<object>)[0].ToString());
            }
            else
                base.SetModel(modelName, model);
        }

        /// <summary>
        /// Looks up the views by resource name, sets editability from the Intent's isEditable flag,
        /// and wires the button handlers.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            llDelete = ResourcesUtils.FindViewById<LinearLayout>(this, "llDelete");
            llSaveDelete = ResourcesUtils.FindViewById<LinearLayout>(this, "llSaveDelete");
            dteDocumentDate = ResourcesUtils.FindViewById<SmartDateEdit>(this, "dteDocumentDate");
            txtDescription = ResourcesUtils.FindViewById<SmartEditText>(this, "txtDescription");
            cmbStatus = ResourcesUtils.FindViewById<SfComboBox>(this, "cmbStatus");
            btnDelete = ResourcesUtils.FindViewById<Button>(this, "btnDelete");
            btnSave = ResourcesUtils.FindViewById<SmartButton>(this, "btnSave");
            txtFileName = ResourcesUtils.FindViewById<SmartTextView>(this, "txtFileName");
            btnUpload = ResourcesUtils.FindViewById<SmartButton>(this, "btnUpload");
            btnDownload = ResourcesUtils.FindViewById<SmartButton>(this, "btnDownload");
            btnClear = ResourcesUtils.FindViewById<SmartButton>(this, "btnClear");

            Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);

            // The status combo is disabled; code sets its value, from the wishlist in FillControls
            // or to NewWishlist in ClearControls.
            cmbStatus.Enabled = false;
            isEditable = Intent.GetObject<bool>("isEditable");

            cmbStatus.DropDownItemHeight = 0;
            // Editable mode shows the delete row and the save button. Read-only mode disables the
            // inputs and hides the whole save/delete bar.
            if (isEditable)
            {
                llDelete.Visibility = Android.Views.ViewStates.Visible;
                btnSave.Visibility = Android.Views.ViewStates.Visible;
                btnSave.Text = "Хадгалах";
            }
            else
            {
                dteDocumentDate.Enabled = false;
                txtDescription.Enabled = false;
                txtFileName.Enabled = false;
                llSaveDelete.Visibility = Android.Views.ViewStates.Gone;
            }

            btnDelete.Click += BtnDelete_Click;
            btnSave.Click += BtnSave_Click;
            btnDownload.Click += (a, b) => { DownloadFile(); };
            btnUpload.Click += BtnUpload_Click;
            btnClear.Click += BtnClear_Click;
        }

        /// <summary>
        /// Prepares the form for a new petition. LoadInfo is awaited first so the status combo has
        /// its data source before NewWishlist is selected. Fresh wishlist and attachment objects
        /// then replace any previous ones, and only the Upload file button stays visible.
        /// </summary>
        public override async void ClearControls()
        {
            try
            {
                await LoadInfo();

                wishlist = new Wishlist();
                attachFile = new DocumentAttachFile();

                // A new document has nothing to delete, so the delete row is hidden even in
                // editable mode.
                llDelete.Visibility = Android.Views.ViewStates.Gone;

                dteDocumentDate.EditValue = DateTime.Now;

                btnSave.Text = "Хадгалах";

                txtDescription.Text = string.Empty;

                cmbStatus.SelectedValue = "NewWishlist";
                txtFileName.Text = string.Empty;
                btnClear.Visibility = btnDownload.Visibility = Android.Views.ViewStates.Gone;
                btnUpload.Visibility = Android.Views.ViewStates.Visible;

                base.ClearControls();
            }

            catch (Exception Err)
            {
                UserInterfaceUtils.ShowError(this, Err, "Алдаа");
            }
        }

        /// <summary>
        /// Copies the loaded Wishlist and attachment into the controls and into the base document
        /// fields (date, number, description). With a file, Upload is hidden and Download shows;
        /// Clear shows only when editable. Without a file, Upload is hidden when not editable and
        /// otherwise left as it was.
        /// </summary>
        protected override async void FillControls()
        {
            try
            {
                ActionInProgress = true;

                wishlist = (Wishlist)Models["Wishlist"];

                DocumentDate = wishlist.DocumentDate;
                DocumentNumber = wishlist.DocumentNumber;
                DocumentDesc = wishlist.DocumentDesc;
                dteDocumentDate.EditValue = DocumentDate;
                txtDescription.Text = wishlist.Description;

                // If no attachment model was stored, attachFile keeps its current value, which
                // stays null unless an earlier call set it.
                if (Models.ContainsKey("DocumentAttachFile"))
                {
                    attachFile = (DocumentAttachFile)Models["DocumentAttachFile"];
                }

                if (attachFile != null && attachFile.FileData != null)
                {
                    txtFileName.Text = attachFile.FileName;
                    btnUpload.Visibility = Android.Views.ViewStates.Gone;
                    btnDownload.Visibility = btnClear.Visibility = Android.Views.ViewStates.Visible;

                    if (!isEditable)
                    {
                        btnUpload.Visibility = btnClear.Visibility = Android.Views.ViewStates.Gone;
                    }
                }
                else
                {
                    if (!isEditable)
                    {
                        btnUpload.Visibility = Android.Views.ViewStates.Gone;
                    }
                }

                ActionInProgress = false;

                // The status can only be selected once LoadInfo has bound the WishlistStatus
                // constants as the combo's data source, so this call must come before setting
                // SelectedValue.
                await LoadInfo();
                cmbStatus.SelectedValue = wishlist.DocumentStatus;

                base.FillControls();
            }

            catch (Exception Err)
            {
                UserInterfaceUtils.ShowError(this, Err, "Алдаа");
            }
        }

        /// <summary>
        /// Combines base validation with a required description. An empty or null description shows
        /// a warning and fails validation even if the base check passed; whitespace counts as text.
        /// </summary>
        public override bool ValidateControls()
        {
            bool isValid = base.ValidateControls();
            if (string.IsNullOrEmpty(txtDescription.Text))
            {
                isValid = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Тайлбараа бичнэ үү.", "Анхааруулга");
            }

            return isValid;
        }

        /// <summary>
        /// Copies the form back into the Wishlist in Models. It stamps the record with the document
        /// key, type, employee hierarchy and the fixed WishListType "Petition". An EntryMode of 0
        /// marks it ADDED, and any other value marks it MODIFIED. employee must already be loaded
        /// by LoadInfo.
        /// </summary>
        public override void FillModel()
        {
            try
            {
                base.FillModel();

                Document document = (Document)Models["Document"];

                wishlist = (Wishlist)Models["Wishlist"];
                wishlist.DocumentPkId = PkId;
                wishlist.DocumentDate = dteDocumentDate.DateTime;
                wishlist.DocumentNumber = DocumentNumber;
                wishlist.DocumentType = DocumentType;
                wishlist.DocumentDesc = DocumentDesc;

                wishlist.Description = txtDescription.Text;
                wishlist.OrganizationPkId = employee.OrganizationPkId;
                wishlist.DepartmentPkId = employee.DepartmentPkId;
                wishlist.PositionPkId = employee.PositionPkId;
                wishlist.EmployeePkId = employee.PkId;
                wishlist.WishListType = "Petition";
                // This is the Value of the chosen WishlistStatus constant, because LoadInfo set
                // SelectedValuePath to "Value".
                wishlist.DocumentStatus = cmbStatus.SelectedValue.ToString();

                wishlist.Status = (EntryMode == 0) ? EntityStatus.ADDED : EntityStatus.MODIFIED;

                if (attachFile != null && attachFile.FileData != null)
                {
                    attachFile.DocumentPkId = PkId;
                    attachFile.DocumentType = DocumentType;
                    // A file already marked ADDED or DELETED keeps that status, and anything else
                    // becomes MODIFIED. For example, a stored file (non-zero PkId) that the user
                    // cleared still has FileData, so it arrives here as DELETED and stays DELETED.
                    attachFile.Status = (attachFile.Status == EntityStatus.ADDED || attachFile.Status == EntityStatus.DELETED) ? attachFile.Status : EntityStatus.MODIFIED;

                    // Only an attachment with data is written back. When attachFile is null,
                    // Models keeps whatever DocumentAttachFile entry it already had.
                    Models["DocumentAttachFile"] = attachFile;
                }

            }
            catch (Exception Err)
            {
                UserInterfaceUtils.ShowError(this, Err, "Алдаа");
            }
        }

        /// <summary>
        /// Loads the employee and the status list, then continues with the base LoadData.
        /// </summary>
        protected override async void LoadData()
        {
            await LoadInfo();
            base.LoadData();
        }

        /// <summary>
        /// Fetches the current user's Employee by PkId and binds the WishlistStatus constants to
        /// the status combo, showing Name and storing Value. Errors are shown rather than rethrown,
        /// so callers continue with whatever was set. The loading indicator is closed in every
        /// case.
        /// </summary>
        public async System.Threading.Tasks.Task LoadInfo()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // If the fetch throws, employee stays this empty instance. If the fetch returns
                // something that is not an Employee, the as cast sets it to null.
                employee = new Employee();

                object emp;
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    emp = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId);
                    employee = emp as Employee;
                }

                List<Constant> constantStatus = ApplicationUtils.GetConstant("WishlistStatus");
                cmbStatus.DisplayMemberPath = "Name";
                cmbStatus.SelectedValuePath = "Value";
                cmbStatus.DataSource = constantStatus;
            }
            catch (Exception Err)
            {
                UserInterfaceUtils.ShowError(this, Err, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Saves only when validation passes, and closes the activity after the awaited Save
        /// finishes. If validation fails, the form stays open with its warnings.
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
            catch (Exception Err)
            {
                UserInterfaceUtils.ShowError(this, Err, "Алдаа");
            }
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the confirm callback deletes, by PkId and DocumentType, then reports
                // success and closes the activity. Its failures are caught inside the callback,
                // because the outer try only covers showing the question.
                UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт", async () =>
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        using (var businessLogic = new DocumentBusinessLogic())
                        {
                            await businessLogic.DeleteDocument(PkId, DocumentType);
                            UserInterfaceUtils.ShowNotificationInfo(this, string.Format("Амжилттай устгагдлаа."), "Амжилттай.");
                        }

                        Finish();
                    }
                    catch (Exception err)
                    {
                        UserInterfaceUtils.ShowError(this, err, "Алдаа");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                });
            }
            catch (Exception Err)
            {
                UserInterfaceUtils.ShowError(this, Err, "Алдаа");
            }
        }

        private void BtnUpload_Click(object sender, EventArgs e)
        {
            // Both read and write external storage permissions are required. Without them a
            // warning is shown and no picker opens.
            if (!IsFilePermissionGranted())
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Файл руу хандах эрх өгөгдөөгүй байна", "Анхааруулга");
                return;
            }

            try
            {
                string ACTION_OPEN_DOCUMENT = "android.intent.action.OPEN_DOCUMENT";
                Intent intent = new Intent(ACTION_OPEN_DOCUMENT);
                intent.SetType("*/*");
                StartActivityForResult(Intent.CreateChooser(intent, "Файлаа сонгоно уу"), 0);
            }

            catch (Exception Err)
            {
                UserInterfaceUtils.ShowError(this, Err, "Алдаа");
            }
        }

        /// <summary>
        /// Hides the file name and download/clear buttons and shows Upload again.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            try
            {
                txtFileName.Text = string.Empty;
                btnUpload.Visibility = Android.Views.ViewStates.Visible;
                btnClear.Visibility = btnDownload.Visibility = Android.Views.ViewStates.Gone;

                // An attachment never stored (PkId 0) is dropped by nulling the field. A stored
                // one is kept and marked DELETED, so FillModel passes it on with that status.
                if (attachFile.PkId == 0)
                {
                    attachFile = null;
                }
                else
                {
                    attachFile.Status = EntityStatus.DELETED;
                }
            }

            catch (Exception Err)
            {
                UserInterfaceUtils.ShowError(this, Err, "Алдаа");
            }
        }

        /// <summary>
        /// Handles the picker result for request code 0. It resolves a file path to get the name,
        /// extension and size, checks the size limit, then copies the content from the URI into
        /// attachFile.FileData.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == 0 && resultCode == Result.Ok && data != null)
                {
                    var uri = data.Data;

                    string path = FilesHelper.GetActualPathForFile(uri, this);
                    FileInfo fileInfo = new FileInfo(path);

                    // The limit is 50 × 1024 × 1024 = 52428800 bytes, and the test is strict, so a
                    // file of exactly 52428800 bytes gets the warning.
                    if (fileInfo.Length < 52428800)
                    {
                        // Content is read from the URI through the ContentResolver, while the name
                        // and size come from the resolved path.
                        var stream = this.ContentResolver.OpenInputStream(uri);
                        using (MemoryStream ms = new MemoryStream())
                        {
                            stream.CopyTo(ms);
                            long length = fileInfo.Length;
                            
                            if(attachFile == null)
                            {

                                attachFile = new DocumentAttachFile();
                            }
                            attachFile.FileName = fileInfo.Name;
                            attachFile.FileType = fileInfo.Extension;
                            attachFile.FileSize = fileInfo.Length;
                            attachFile.FileData = ms.ToArray();

                            // A file with an existing PkId becomes MODIFIED and a new one becomes
                            // ADDED. This also turns a cleared, DELETED stored attachment back
                            // into MODIFIED when the user picks a new file.
                            if (attachFile.PkId == 0)
                            {
                                attachFile.Status = EntityStatus.ADDED;
                            }
                            else
                            {
                                attachFile.Status = EntityStatus.MODIFIED;
                            }

                            ms.Flush();
                            ms.Close();

                            stream.Flush();
                            stream.Close();

                            txtFileName.Text = fileInfo.Name;
                            btnUpload.Visibility = Android.Views.ViewStates.Gone;
                            btnDownload.Visibility = btnClear.Visibility = Android.Views.ViewStates.Visible;
                        }
                    }
                    else
                    {
                        UserInterfaceUtils.ShowWarning(this, "50 MB-с бага хэмжээтэй файл сонгоно уу !", "Анхааруулга");
                    }
                }
            }
            catch (Exception Err)
            {
                UserInterfaceUtils.ShowError(this, Err, "Алдаа");
            }
        }

        /// <summary>
        /// Opens the in-memory attachment with its stored name through ActivityUtils.PreviewFile.
        /// It returns without doing anything when there is no attachment or no data.
        /// </summary>
        private void DownloadFile()
        {
            if (attachFile == null || attachFile.FileData == null)
                return;

            try
            {
                UserInterfaceUtils.ShowLoading(this);

                ActivityUtils.PreviewFile(this, attachFile.FileData, attachFile.FileName);
            }
            catch (Exception Err)
            {
                UserInterfaceUtils.ShowError(this, Err, "Файл татах үед алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Returns true only when both READ_EXTERNAL_STORAGE and WRITE_EXTERNAL_STORAGE are
        /// granted. It checks the permissions without requesting them.
        /// </summary>
        private bool IsFilePermissionGranted()
        {
            if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) == global::Android.Content.PM.Permission.Granted && AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) == global::Android.Content.PM.Permission.Granted)
            {
                return true;
            }

            return false;
        }
    }
}
