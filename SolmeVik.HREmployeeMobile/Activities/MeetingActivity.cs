/*
 * Edits one meeting document on Android: its header fields, a participant grid and at most one
 * attached file. Overrides of the DocumentActivity hooks move data between the Models dictionary
 * and the controls. PrepareDataSource seeds empty Meeting and MeetingLine entries, SetModel turns
 * incoming JSON object lists into typed models, FillControls and BindDataSources copy them onto
 * the screen, and FillModel writes the screen back before saving. The meetingLine list is shared
 * by the grid, AddLines, DeleteRow and the moderator checkbox handler, so rows change in place and
 * carry ADDED, MODIFIED or DELETED status. The IsEditable intent flag decides whether editing,
 * deleting and file changes are offered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using Syncfusion.SfDataGrid;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Хурал", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MeetingActivity : DocumentActivity
    {
        #region Variables

        /// <summary>
        /// Read once from the IsEditable intent extra in InitControls; false disables the inputs
        /// and hides the save, delete and file-changing actions.
        /// </summary>
        private bool isEditable;
        /// <summary>
        /// Header being edited; ClearControls replaces it with a fresh Meeting, while FillControls
        /// and FillModel take it from Models["Meeting"].
        /// </summary>
        private Meeting meetingHeader;
        /// <summary>
        /// Same list instance as Models["MeetingLine"] once BindDataSources runs, so grid edits,
        /// AddLines and DeleteRow change the saved model directly without copying back.
        /// </summary>
        private List<MeetingLine> meetingLine;
        /// <summary>
        /// The signed-in user's Employee from LoadInfo; FillModel reads its OrganizationPkId, so
        /// LoadInfo must have completed before saving.
        /// </summary>
        private Employee employee;

        /// <summary>
        /// The single attachment: null means none, a PkId of 0 means it was never stored, and null
        /// FileData means there is nothing to show or save.
        /// </summary>
        private DocumentAttachFile attachFile;

        #endregion

        #region Controls

        private SmartDateEdit dteDocumentDate;
        private SmartEditText txtDocumentNumber;
        private SmartEditText txtDescription, txtNote;
        private SmartTimePicker tpBeginTime, tpEndTime;
        private SmartTextView txtFileName;
        private SmartComboBox cmbStatus;
        private SmartButton btnSave, btnUpload, btnDownload, btnClear;

        private CodeEdit cdeEmployee;
        private Button btnDelete;
        private LinearLayout llDelete, llSaveDelete;

        private GridControl gridControl;

        #endregion

        public MeetingActivity()
        {
            LayoutName = "meeting_line";
            // DocumentType is reused when stamping the header and attachment in FillModel and when
            // deleting in BtnDelete_Click.
            DocumentType = "Meeting";
        }

        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            // Empty placeholders make the keys exist for a new record before any server data
            // replaces them in SetModel.
            Models.Add("Meeting", new Meeting());
            Models.Add("MeetingLine", new List<MeetingLine>());
        }

        public override void BindDataSources(Dictionary<string, object> dataSources)
        {
            try
            {
                // Keeping the reference rather than a copy lets later row edits land in the model
                // that is saved.
                meetingLine = Models["MeetingLine"] as List<MeetingLine>;
                gridControl.ItemsSource = meetingLine;
                gridControl.Refresh();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override void SetModel(string modelName, object model)
        {
            // Server data arrives as a list of objects whose ToString text is JSON; for the header
            // only element 0 is used, so any further rows are ignored.
            if (modelName == "Meeting")
                Models[modelName] = JsonConvert.DeserializeObject<Meeting>((model as List<object>)[0].ToString());

            else if (modelName == "MeetingLine")
            {
                // Each element's text is deserialized into a MeetingLine in the server's order; an
                // empty list yields an empty line list.
                List<object> list = model as List<object>;
                Models[modelName] =
                (from a in (from a in list
                            select JsonConvert.DeserializeObject<MeetingLine>(a.ToString())
                            ).Cast<MeetingLine>()
                 select a).ToList();
            }
            else if (modelName == "DocumentAttachFile")
            {
                // An empty or non-list attachment payload leaves Models unchanged, which
                // FillControls then treats as no stored file.
                if (model is List<object> && (model as List<object>).Count > 0)
                    Models[modelName] = JsonConvert.DeserializeObject<DocumentAttachFile>((model as List<object>)[0].ToString());
            }
            else base.SetModel(modelName, model);
        }

        /// <summary>
        /// Looks up each control by name, configures the participant picker, status list and grid
        /// columns, then either enables the editing actions or disables the inputs depending on
        /// IsEditable. Event handlers for save, delete, grid edits and the file buttons are
        /// attached after that branch, so they are wired in both modes.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();
            llDelete = this.FindViewById<LinearLayout>("llDelete");
            llSaveDelete = this.FindViewById<LinearLayout>("llSaveDelete");
            dteDocumentDate = this.FindViewById<SmartDateEdit>("dteDocumentDate");
            txtDocumentNumber = this.FindViewById<SmartEditText>("txtDocumentNumber");
            txtNote = this.FindViewById<SmartEditText>("txtNote");
            txtDescription = this.FindViewById<SmartEditText>("txtDescription");
            tpBeginTime = this.FindViewById<SmartTimePicker>("tpBeginTime");
            tpEndTime = this.FindViewById<SmartTimePicker>("tpEndTime");
            cmbStatus = this.FindViewById<SmartComboBox>("cmbStatus");
            btnDelete = this.FindViewById<Button>("btnDelete");
            btnSave = this.FindViewById<SmartButton>("btnSave");
            txtFileName = this.FindViewById<SmartTextView>("txtFileName");
            btnUpload = this.FindViewById<SmartButton>("btnUpload");
            btnDownload = this.FindViewById<SmartButton>("btnDownload");
            btnClear = this.FindViewById<SmartButton>("btnClear");
            cdeEmployee = this.FindViewById<CodeEdit>("cdeEmployee");
            gridControl = this.FindViewById<GridControl>("gridControl");

            // AdjustResize shrinks the layout when the keyboard opens so lower fields and the grid
            // stay reachable.
            Window.SetSoftInputMode(SoftInput.AdjustResize);

            // Оролцогч нэмэх хэсэг
            cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
            // Multi-select lets several employees be picked at once; Filled then receives them all
            // and AddLines skips ones already listed.
            cdeEmployee.SolmeVik.AllowMultiSelect = true;
            cdeEmployee.Filled += CdeEmployee_Filled;

            // Choices come from the MeetingStatus constants; the combo shows Name and stores
            // Value, which FillModel saves and ClearControls presets to "Waiting".
            List<Constant> cColst = ApplicationUtils.GetConstant("MeetingStatus");
            cmbStatus.DisplayMemberPath = "Name";
            cmbStatus.SelectedValuePath = "Value";
            cmbStatus.DataSource = cColst;

            // Only the moderator checkbox column is editable; its changes reach IsModerator
            // through GridControl_ValueChanged.
            GridUtils.AddColumn(gridControl, "IsModeratorBool", "Хурлын ахлах", true, ColumnSizer.None, GridFieldType.CheckBox, 0, string.Empty).AllowEditing = true;
            GridUtils.AddColumn(gridControl, "EmployeeId", "Ажилтны код", true, ColumnSizer.None, GridFieldType.Text, 0, string.Empty);
            GridUtils.AddColumn(gridControl, "EmployeeName", "Ажилтны нэр", true, ColumnSizer.None, GridFieldType.Text, 0, string.Empty);
            GridUtils.AddColumn(gridControl, "OrganizationName", "Компани", true, ColumnSizer.None, GridFieldType.Text, 0, string.Empty);
            GridUtils.AddColumn(gridControl, "DepartmentName", "Хэлтэс тасаг", true, ColumnSizer.None, GridFieldType.Text, 0, string.Empty);
            GridUtils.AddColumn(gridControl, "PositionName", "Албан тушаал", true, ColumnSizer.None, GridFieldType.Text, 0, string.Empty);

            isEditable = Intent.GetObject<bool>("IsEditable");

            if (isEditable)
            {
                llDelete.Visibility = ViewStates.Visible;
                btnSave.Visibility = ViewStates.Visible;

                btnSave.Text = "Хадгалах";
                // The swipe button removes the selected row at once, while a double tap below asks
                // for confirmation first.
                View btnDeleteRow = gridControl.AddSwipeButton("btnDeleteRow", "Устгах", Color.ParseColor("#DC595F"));
                btnDeleteRow.Click += delegate
                {
                    DeleteRow();
                };

                gridControl.GridDoubleTapped += delegate
                {
                    // DeleteRow is passed as the confirm callback and acts on
                    // gridControl.SelectedItem at the moment the user confirms.
                    UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт", this.DeleteRow);
                };
            }
            else
            {
                dteDocumentDate.Enabled = false;
                txtDescription.Enabled = false;
                txtDocumentNumber.Enabled = false;
                txtNote.Enabled = false;
                llSaveDelete.Visibility = ViewStates.Gone;
                // A zero dropdown item height together with Enabled false keeps the status list
                // from offering choices.
                cmbStatus.DropDownItemHeight = 0;
                cmbStatus.Enabled = false;
                cdeEmployee.Enabled = false;
                tpBeginTime.Enabled = false;
                // FillControls later also hides the clear and upload buttons in this mode, leaving
                // only download when a file exists.
                btnDownload.Enabled = btnClear.Enabled = false;
                tpEndTime.Enabled = false;
            }
            gridControl.ColumnSizer = ColumnSizer.Star;

            gridControl.ValueChanged += GridControl_ValueChanged;
            btnDelete.Click += BtnDelete_Click;
            btnSave.Click += BtnSave_Click;

            btnDownload.Click += delegate { DownloadFile(); };
            btnUpload.Click += BtnUpload_Click;
            btnClear.Click += BtnClear_Click;
        }

        /// <summary>
        /// Resets the screen for a new meeting. It awaits LoadInfo first so employee is ready for
        /// FillModel, then creates fresh header and attachment objects and blanks each control
        /// before calling the base. Being async void, its exceptions cannot reach the caller and
        /// are shown here instead.
        /// </summary>
        public override async void ClearControls()
        {
            try
            {
                await LoadInfo();
                meetingHeader = new Meeting();
                attachFile = new DocumentAttachFile();

                llDelete.Visibility = ViewStates.Gone;
                dteDocumentDate.EditValue = DateTime.Now;

                btnSave.Text = "Хадгалах";

                txtDescription.Text = string.Empty;
                txtDocumentNumber.Text = string.Empty;
                txtNote.Text = string.Empty;
                cmbStatus.SelectedValue = "Waiting";

                txtFileName.Text = string.Empty;
                // Times start at 00:00, which FillModel saves as "00:00" if the user leaves them
                // untouched.
                tpBeginTime.SetTime(0, 0);
                tpEndTime.SetTime(0, 0);
                // A blank attachment has no data, so only the upload button is offered.
                btnClear.Visibility = btnDownload.Visibility = ViewStates.Gone;
                btnUpload.Visibility = ViewStates.Visible;

                cdeEmployee.Clear();

                base.ClearControls();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Copies the loaded header and attachment onto the controls, fetches the current employee,
        /// and only then runs the base fill. ActionInProgress is true while values are being pushed
        /// into the controls and is lowered before LoadInfo is awaited.
        /// </summary>
        protected override async void FillControls()
        {
            try
            {
                ActionInProgress = true;

                meetingHeader = (Meeting)Models["Meeting"];

                dteDocumentDate.EditValue = meetingHeader.DocumentDate;
                txtDocumentNumber.Text = meetingHeader.DocumentNumber;
                txtDescription.Text = meetingHeader.DocumentDesc;
                txtNote.Text = meetingHeader.Note;
                cmbStatus.SelectedValue = meetingHeader.MeetingStatus;

                // Times are stored as "HH:mm" text; "09:30" splits into 9 and 30. Text without a
                // colon or with non-numeric parts throws, and the catch shows an error with the
                // remaining fields left unfilled.
                if (!string.IsNullOrEmpty(meetingHeader.BeginTime))
                {
                    var bttt = meetingHeader.BeginTime.Split(":");
                    tpBeginTime.SetTime(Convert.ToInt32(bttt[0]), Convert.ToInt32(bttt[1]));
                }

                if (!string.IsNullOrEmpty(meetingHeader.EndTime))
                {
                    var bttt2 = meetingHeader.EndTime.Split(":");
                    tpEndTime.SetTime(Convert.ToInt32(bttt2[0]), Convert.ToInt32(bttt2[1]));
                }

                // Without this key attachFile keeps its earlier value, such as the empty object
                // from ClearControls.
                if (Models.ContainsKey("DocumentAttachFile"))
                {
                    attachFile = (DocumentAttachFile)Models["DocumentAttachFile"];
                }
                // With a file, editable screens show the name plus download and clear, read-only
                // screens only download; without a file, read-only screens hide upload and
                // editable ones keep it.
                if (attachFile is not null && attachFile.FileData != null)
                {
                    txtFileName.Text = attachFile.FileName;
                    btnUpload.Visibility = ViewStates.Gone;
                    btnDownload.Visibility = btnClear.Visibility = ViewStates.Visible;

                    if (!isEditable)
                        btnClear.Visibility = btnUpload.Visibility = ViewStates.Gone;
                }
                else if (!isEditable)
                    btnUpload.Visibility = ViewStates.Gone;

                ActionInProgress = false;

                await LoadInfo();

                base.FillControls();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        public override bool ValidateControls()
        {
            // Starts from the base result and adds one rule: the description must be non-empty,
            // though whitespace-only text passes. A false result stops BtnSave_Click before Save.
            var result = base.ValidateControls();

            if (string.IsNullOrEmpty(txtDescription.Text))
            {
                result = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Хурлын нэр бичнэ үү.", "Анхааруулга");
            }

            return result;
        }

        /// <summary>
        /// Writes the controls back into the Meeting held in Models, so the object that is saved is
        /// the one SetModel or PrepareDataSource created. It also stamps the attachment with this
        /// document's key and type when it carries data. Exceptions are shown to the user rather
        /// than thrown.
        /// </summary>
        public override void FillModel()
        {
            try
            {
                base.FillModel();

                Document document = (Document)Models["Document"];
                meetingHeader = (Meeting)Models["Meeting"];

                meetingHeader.DocumentPkId = PkId;
                meetingHeader.DocumentDate = dteDocumentDate.DateTime;
                meetingHeader.DocumentNumber = txtDocumentNumber.Text;
                meetingHeader.DocumentType = DocumentType;
                meetingHeader.DocumentDesc = txtDescription.Text;
                meetingHeader.Note = txtNote.Text;
                // Hours and minutes are zero-padded so 9:05 becomes "09:05", the same shape
                // FillControls splits on ':'.
                meetingHeader.BeginTime = tpBeginTime.Hour.ToString("D2") + ":" + tpBeginTime.Minute.ToString("D2");
                meetingHeader.EndTime = tpEndTime.Hour.ToString("D2") + ":" + tpEndTime.Minute.ToString("D2");
                // Needs the employee from LoadInfo; if employee is null, or OrganizationPkId has
                // no value, this throws and the catch below shows the error.
                meetingHeader.OrganizationPkId = employee.OrganizationPkId.Value;
                meetingHeader.MeetingStatus = cmbStatus.SelectedValue.ToString();

                // New records are marked ADDED; every other entry mode gives MODIFIED.
                meetingHeader.Status = EntryMode == EntryMode.NEW_RECORD ? EntityStatus.ADDED : EntityStatus.MODIFIED;

                // Without file data the attachment is not written back, so a cleared, never-stored
                // file (set to null) never reaches the model.
                if (attachFile is not null && attachFile.FileData != null)
                {
                    attachFile.DocumentPkId = PkId;
                    attachFile.DocumentType = DocumentType;
                    // ADDED and DELETED are kept so a new upload is inserted and a cleared stored
                    // file is removed; anything else, including an unchanged loaded file, becomes
                    // MODIFIED.
                    attachFile.Status = attachFile.Status == EntityStatus.ADDED || attachFile.Status == EntityStatus.DELETED ? attachFile.Status : EntityStatus.MODIFIED;
                    Models["DocumentAttachFile"] = attachFile;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Fetches the current employee before the base class loads the document.
        /// </summary>
        protected override async void LoadData()
        {
            await LoadInfo();
            base.LoadData();
        }

        #region Methods

        /// <summary>
        /// Loads the signed-in user's Employee by PkId through the business logic while a loading
        /// indicator is shown, closing it in every case. On failure an error is shown and employee
        /// stays the empty Employee created first; a result that is not an Employee leaves it null.
        /// </summary>
        public async Task LoadInfo()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                employee = new Employee();
                using (var businessLogic = new HREmployeeMobile.BusinessLogic.HREmployeeMobileBusinessLogic())
                {
                    var model = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId);
                    employee = model as Employee;
                }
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

        #region LocalMethods

        /// <summary>
        /// Lines never saved (ADDED) are simply dropped; stored ones are marked DELETED and queued
        /// in Models["Deleted"] so they still reach the save after leaving the grid.
        /// </summary>
        private void DeleteRow()
        {
            MeetingLine item = gridControl.SelectedItem as MeetingLine;
            if (item.Status != EntityStatus.ADDED)
            {
                item.Status = EntityStatus.DELETED;
                (Models["Deleted"] as List<object>).Add(item);
            }

            meetingLine.Remove(item);
            gridControl.Refresh();
        }

        /// <summary>
        /// Appends one ADDED, non-moderator line per picked employee whose PkId is not already
        /// listed; picking A and B when A is present adds only B. ItemsSource is set to null and
        /// back so the grid rebinds to the changed plain List, then column widths are recomputed.
        /// </summary>
        private void AddLines(List<EmployeeView> selectedObjects)
        {
            if (selectedObjects is not null && selectedObjects.Count > 0)
            {
                foreach (var employee in selectedObjects)
                {
                    if (!meetingLine.Any(a => a.EmployeePkId == employee.PkId))
                        meetingLine.Add(new MeetingLine
                        {
                            DocumentPkId = PkId,
                            Status = EntityStatus.ADDED,
                            EmployeePkId = employee.PkId,
                            EmployeeId = employee.Id,
                            EmployeeName = employee.Name,
                            OrganizationPkId = employee.OrganizationPkId,
                            OrganizationName = employee.OrganizationName,
                            DepartmentPkId = employee.DepartmentPkId,
                            DepartmentName = employee.DepartmentName,
                            PositionPkId = employee.PositionPkId,
                            PositionName = employee.PositionName,
                            IsModerator = EntityValue.NO
                        });
                }

                gridControl.ItemsSource = null;
                gridControl.ItemsSource = meetingLine;
                if (gridControl.GridColumnSizer is not null)
                    gridControl.GridColumnSizer.Refresh(true);
                gridControl.Refresh();
            }
        }

        /// <summary>
        /// Handles the file picker started by BtnUpload_Click with request code 0; other codes,
        /// cancelled picks and null data are ignored. The picked file is copied into memory and
        /// stored on attachFile, and the file buttons switch to the download and clear state.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == 0 && resultCode == Result.Ok && data != null)
                {
                    Android.Net.Uri uri = data.Data;
                    // Name, extension and size come from the resolved path, while the bytes
                    // themselves are read from the URI below.
                    var filePath = FilesHelper.GetActualPathForFile(uri, this);
                    FileInfo fileInfo = new FileInfo(filePath);
                    // The limit is 52428800 bytes, that is 50 × 1024 × 1024; the check is strict,
                    // so a file of exactly that size is rejected with a warning.
                    if (fileInfo.Length < 52428800)
                    {
                        Stream stream = ContentResolver.OpenInputStream(uri);
                        using (MemoryStream ms = new MemoryStream())
                        {
                            stream.CopyTo(ms);
                            long FSize = fileInfo.Length;
                            // A cleared, never-stored attachment was set to null, so a new object
                            // is needed before filling it.
                            if (attachFile == null)
                            {
                                attachFile = new DocumentAttachFile();
                            }
                            attachFile.FileName = fileInfo.Name;
                            attachFile.FileType = fileInfo.Extension;
                            attachFile.FileSize = fileInfo.Length;
                            attachFile.FileData = ms.ToArray();
                            // PkId 0 marks a file never stored, which must be inserted; a stored
                            // one, even one marked DELETED by clear, becomes MODIFIED so its
                            // content is replaced.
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
                            btnUpload.Visibility = ViewStates.Gone;
                            btnDownload.Visibility = btnClear.Visibility = ViewStates.Visible;
                        }
                    }
                    else
                    {
                        UserInterfaceUtils.ShowWarning(this, "50 MB-с бага хэмжээтэй файл сонгоно уу !", "Анхааруулга");
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Opens the bytes already held in memory with ActivityUtils.PreviewFile; without an
        /// attachment or data nothing happens.
        /// </summary>
        private void DownloadFile()
        {
            if (attachFile is null || attachFile.FileData is null)
                return;

            try
            {
                UserInterfaceUtils.ShowLoading(this);

                ActivityUtils.PreviewFile(this, attachFile.FileData, attachFile.FileName);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Файл татах үед алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        private bool IsFilePermissionGranted()
        {
            // Both read and write external storage must be granted; holding only one still blocks
            // the upload.
            if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadExternalStorage) == Permission.Granted
                && AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.WriteExternalStorage) == Permission.Granted)
                return true;

            return false;
        }

        #endregion

        #region Events

        /// <summary>
        /// Collects the employees picked in the code editor, casting each to EmployeeView, where a
        /// different type throws and is shown as an error. They go to AddLines and the editor is
        /// cleared so the next pick starts empty.
        /// </summary>
        private void CdeEmployee_Filled(object sender, EventArgs e)
        {
            try
            {
                List<EmployeeView> selectedObjects = (from a in (List<object>)cdeEmployee.SolmeVik.GetSelectedObjects()
                                                      select a
                                                     ).Cast<EmployeeView>().ToList();

                if (selectedObjects is not null && selectedObjects.Count > 0)
                {
                    AddLines(selectedObjects);
                    cdeEmployee.Clear();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// A failed validation stops here with its warning shown; after a successful Save the
        /// screen closes, while an exception from Save keeps it open and shows the error.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateControls())
                {
                    await Save();

                    this.Finish();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// After confirmation deletes the whole document by PkId and DocumentType and closes the
        /// screen; on error the screen stays open. The loading indicator is closed in every case.
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт",
                async () =>
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);

                        using (var businessLogic = new HREmployeeMobile.BusinessLogic.DocumentBusinessLogic())
                        {
                            await businessLogic.DeleteDocument(PkId, DocumentType);
                            UserInterfaceUtils.ShowNotificationInfo(this, $"Амжилттай устгагдлаа.", "Амжилттай.");
                        }
                        this.Finish();
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                });
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// The permission is only checked, not requested; without it a warning is shown. Otherwise
        /// a chooser for any MIME type opens with request code 0, which OnActivityResult matches.
        /// </summary>
        private void BtnUpload_Click(object sender, EventArgs e)
        {
            if (!IsFilePermissionGranted())
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Файл руу хандах эрх өгөгдөөгүй байна", "Анхааруулга");
                return;
            }

            try
            {
                string intent = Intent.ActionOpenDocument;

                Intent photoPickerIntent = new Intent(intent);
                photoPickerIntent.SetType("*/*");
                StartActivityForResult(Intent.CreateChooser(photoPickerIntent, "Файлаа сонгоно уу"), 0);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// An attachment never stored is discarded outright, so FillModel skips it; a stored one
        /// keeps its data but is marked DELETED so FillModel passes the removal on.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            try
            {
                txtFileName.Text = string.Empty;
                btnUpload.Visibility = ViewStates.Visible;
                btnClear.Visibility = btnDownload.Visibility = ViewStates.Gone;

                if (attachFile.PkId == 0)
                {
                    attachFile = null;
                }
                else
                {
                    attachFile.Status = EntityStatus.DELETED;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Mirrors the moderator checkbox onto IsModerator as YES or NO. Stored lines become
        /// MODIFIED, while ADDED lines stay ADDED so they are still inserted.
        /// </summary>
        private void GridControl_ValueChanged(object sender, Syncfusion.SfDataGrid.ValueChangedEventArgs e)
        {
            if (e.Column.MappingName == "IsModeratorBool")
            {
                var item = e.RowData as MeetingLine;
                if (item is null)
                    return;

                item.IsModerator = e.NewValue ? EntityValue.YES : EntityValue.NO;
                if (item.Status != EntityStatus.ADDED)
                    item.Status = EntityStatus.MODIFIED;
            }
        }

        #endregion

        #endregion
    }
}
