/*
 * Lets the signed-in user create, view, edit or delete a vacation request document whose lines are
 * date ranges, in a landscape screen. Data comes through the DocumentActivity model dictionary.
 * SetModel deserializes the header and lines from JSON, BindDataSources takes the line list, and
 * LoadInfo fetches director choices, worked-year figures and the employee record before binding
 * the combo box and grid. Lines are added through a dialog opened by the add button, and edited or
 * removed by swiping a grid row, which records that row's index for the swipe actions. GetDateDiff
 * counts weekday vacation days, using the employee timetable when one is returned. On save,
 * ValidateControls gates Save, FillModel copies the controls into the EmployeeVacation model, and
 * a newly added request notifies the chosen director.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Syncfusion.SfDataGrid;
using Syncfusion.Data;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using Android.Content.PM;
using static System.Convert;
using Syncfusion.Android.ComboBox;
using SolmeVik.Droid.UI;

using static SolmeVik.FENVOTRO.Application.ApplicationController;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Ээлжийн амралтын хүсэлт", ScreenOrientation = ScreenOrientation.Landscape)]
    public class VacationLineActivity : DocumentActivity
    {
        /// <summary>
        /// Maps the document date to the date editor. Because the setter writes EditValue, it also
        /// fires that editor's EditValueChanged handler set in InitControls.
        /// </summary>
        public override System.DateTime DocumentDate
        {
            get { return dteDocumentDate.DateTime; }
            set { dteDocumentDate.EditValue = value; }
        }

        public override string DocumentNumber
        {
            get { return txtDocumentNumber.Text; }
            set { txtDocumentNumber.Text = value; }
        }

        /// <summary>
        /// Choices for the director combo box, loaded in LoadInfo with a filter on the
        /// RequestVacation and RequestDirector request types.
        /// </summary>
        List<DepartmentLine> departmentLines;
        /// <summary>
        /// The lines list taken from Models in BindDataSources. It is the same instance used as the
        /// grid's ItemsSource, so adds, edits and removals only need a grid Refresh to show.
        /// </summary>
        List<EmployeeVacationLine> vacationLine;
        Employee employee;
        EmployeeVacation vacation;
        /// <summary>
        /// Worked-year, day-off, left-day and possible-day figures from GetVacationDayWorkedYear.
        /// They fill the read-only summary fields.
        /// </summary>
        EmployeeVacationDayWorkedYear employeeInfo;
        bool isEditable;
        /// <summary>
        /// List position of the row last swiped, set in GcVacationLine_SwipeStarted and read by the
        /// edit, save-edit and delete handlers.
        /// </summary>
        int vacationLineIndex;
        /// <summary>
        /// Last weekday count produced by GetDateDiff. It starts at 1 to match the one-day default
        /// in the add dialog.
        /// </summary>
        int dateDiff = 1;

        #region Controls
        GridControl gcVacationLine;
        SfComboBox cmbDirectorEmployee;
        SmartEditText txeDirectorStatus, txeVacationDay, txeSplitCount, txeWorkedYear, txeDayOff, txeLeftDays, txePossibleDay, txeDirectorComment, txtDocumentNumber;
        SmartTextView txtDialogTitle;
        SmartButton btnSave, btnAddRow;
        LinearLayout llStatus, llSaveDelete, llDelete,llPlus, llMinus, llDirectorComment;
        ImageButton btnAdd;
        Button btnDelete, btnClose;
        SmartDateEdit dteBeginDate, dteEndDate, dteDocumentDate;
        Dialog vacationRowDialog;
        SmartImageButton ibDayMinus, ibDayPlus;
        #endregion

        /// <summary>
        /// LayoutName picks the screen layout. DocumentType "Vacation" is later copied into the
        /// model and passed to DeleteDocument.
        /// </summary>
        public VacationLineActivity()
        {
            LayoutName = "vacation_line";
            DocumentType = "Vacation";
        }

        /// <summary>
        /// Registers empty header and line models so that SetModel and BindDataSources find both
        /// keys even before any data is loaded.
        /// </summary>
        protected override void PrepareDataSource()
        {
            base.PrepareDataSource();
            Models.Add("EmployeeVacation", new EmployeeVacation());
            Models.Add("EmployeeVacationLine", new List<EmployeeVacationLine>());
        }

        /// <summary>
        /// Incoming models arrive as lists of JSON-convertible objects. The header uses only the
        /// first element, the lines convert element by element into a typed list, and every other
        /// model name goes to the base class.
        /// </summary>
        protected override void SetModel(string modelName, dynamic model)
        {
            if (modelName == "EmployeeVacation")
            {
                // An empty list here throws on index 0, so the header model always needs at least
                // one element.
                Models[modelName] = Newtonsoft.Json.JsonConvert.DeserializeObject<EmployeeVacation>(((List<object>)model)[0].ToString());
            }
            else if (modelName == "EmployeeVacationLine")
            {
                var items = model as List<object>;
                Models[modelName] = items.Select(a =>
                {
                    var x = Newtonsoft.Json.JsonConvert.DeserializeObject<EmployeeVacationLine>(a.ToString());
                    a = x;
                    return x;
                }).Cast<EmployeeVacationLine>().ToList();
            }
            else
            {
                base.SetModel(modelName, (object)model);

            }
        }

        /// <summary>
        /// Looks up the views, sets up the three grid columns with a total row, and applies the
        /// editable or read-only mode from the intent. It then builds the swipe panel and wires
        /// every click and change handler.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            #region find views
            gcVacationLine = ResourcesUtils.FindViewById<GridControl>(this, "gcVacationLine");
            cmbDirectorEmployee = ResourcesUtils.FindViewById<SfComboBox>(this, "cmbDirectorEmployee");
            txeDirectorStatus = ResourcesUtils.FindViewById<SmartEditText>(this, "txeDirectorStatus");
            txePossibleDay = ResourcesUtils.FindViewById<SmartEditText>(this, "txePossibleDay");
            txeSplitCount = ResourcesUtils.FindViewById<SmartEditText>(this, "txeSplitCount");
            txeWorkedYear = ResourcesUtils.FindViewById<SmartEditText>(this, "txeWorkedYear");
            txeDayOff = ResourcesUtils.FindViewById<SmartEditText>(this, "txeDayOff");
            txeLeftDays = ResourcesUtils.FindViewById<SmartEditText>(this, "txeLeftDays");
            txeDirectorComment = ResourcesUtils.FindViewById<SmartEditText>(this, "txeDirectorComment");
            dteDocumentDate = ResourcesUtils.FindViewById<SmartDateEdit>(this, "dteDocumentDate");
            txtDocumentNumber = ResourcesUtils.FindViewById<SmartEditText>(this, "txtDocumentNumber");
            llStatus = ResourcesUtils.FindViewById<LinearLayout>(this, "llStatus");
            llSaveDelete = ResourcesUtils.FindViewById<LinearLayout>(this, "llSaveDelete");
            llDelete = ResourcesUtils.FindViewById<LinearLayout>(this, "llDelete");
            llPlus = ResourcesUtils.FindViewById<LinearLayout>(this, "llPlus");
            llMinus = ResourcesUtils.FindViewById<LinearLayout>(this, "llMinus");
            llDirectorComment = ResourcesUtils.FindViewById<LinearLayout>(this, "llDirectorComment");
            btnDelete = ResourcesUtils.FindViewById<Button>(this, "btnDelete");
            btnSave = ResourcesUtils.FindViewById<SmartButton>(this, "btnSave");
            btnAdd = ResourcesUtils.FindViewById<ImageButton>(this, "btnAdd");
            ibDayMinus = ResourcesUtils.FindViewById<SmartImageButton>(this, "ibDayMinus");
            ibDayPlus = ResourcesUtils.FindViewById<SmartImageButton>(this, "ibDayPlus");
            #endregion
            #region control properties
            Window.SetSoftInputMode(SoftInput.StateHidden);
            // Only these three columns show, because LoadInfo later turns AutoGenerateColumns off.
            gcVacationLine.Columns.Add(new GridDateTimeColumn() { MappingName = "BeginDate", HeaderText = "Эхлэх огноо", Format = "yyyy/MM/dd" });
            gcVacationLine.Columns.Add(new GridDateTimeColumn() { MappingName = "EndDate", HeaderText = "Дуусах огноо", Format = "yyyy/MM/dd" });
            gcVacationLine.Columns.Add(new GridNumericColumn() { MappingName = "VacationDay", HeaderText = "Амрах хоног", NumberDecimalDigits = 0 });
            GridTableSummaryRow tableSummaryRow = new GridTableSummaryRow();
            tableSummaryRow.ShowSummaryInRow = false;
            tableSummaryRow.Position = Position.Top;
            // The summary row at the top shows the sum of VacationDay over all lines, formatted as
            // "Нийт: {Sum}".
            tableSummaryRow.SummaryColumns.Add(new GridSummaryColumn() { Name = "TotalDays", MappingName = "VacationDay", Format = "Нийт: {Sum}", SummaryType = SummaryType.DoubleAggregate });
            gcVacationLine.TableSummaryRows.Add(tableSummaryRow);
            #endregion

            // The isEditable intent extra decides the mode. In read-only mode the grid, director
            // status, day stepper, add button and save/delete bar are disabled or hidden.
            isEditable = Intent.GetObject<bool>("isEditable");
            if (isEditable == true)
            {
                llDelete.Visibility = ViewStates.Visible;
                btnSave.Visibility = ViewStates.Visible;
                btnSave.Text = "Хадгалах";
            }
            else
            {
                gcVacationLine.Enabled = false;
                txeDirectorStatus.Enabled = false;
                llMinus.Visibility = ViewStates.Gone;
                llPlus.Visibility = ViewStates.Gone;
                btnAdd.Visibility = ViewStates.Gone;
                llSaveDelete.Visibility = ViewStates.Gone;
            }
            // Swiping is only allowed in editable mode, so the edit and delete swipe actions
            // cannot run on a read-only request.
            gcVacationLine.AllowSwiping = isEditable;

            LinearLayout editView = new LinearLayout(BaseContext);
            editView.Orientation = Orientation.Horizontal;
            LinearLayout deleteView = new LinearLayout(BaseContext);
            deleteView.Orientation = Orientation.Horizontal;

            var displayMetrics = BaseContext.Resources.DisplayMetrics;
            var displayWidth = displayMetrics.WidthPixels;
            // The swipe panel is half the screen width, and the edit and delete parts each take
            // half of that. For example, 1920 px gives a 960 px panel with two 480 px parts.
            gcVacationLine.MaxSwipeOffset = displayWidth / 2;

            TextView swipeEditItem = new TextView(BaseContext);
            swipeEditItem.Text = "Засах";
            swipeEditItem.Gravity = GravityFlags.Center;
            swipeEditItem.SetTextColor(Color.White);
            swipeEditItem.SetBackgroundColor(Color.ParseColor("#009EDA"));
            TextView swipeDeleteItem = new TextView(BaseContext);
            swipeDeleteItem.Text = "Устгах";
            swipeDeleteItem.Gravity = GravityFlags.Center;
            swipeDeleteItem.SetTextColor(Color.White);
            swipeDeleteItem.SetBackgroundColor(Color.ParseColor("#DC595F"));

            deleteView.AddView(swipeDeleteItem, ViewGroup.LayoutParams.MatchParent, (int)gcVacationLine.RowHeight);
            editView.AddView(swipeEditItem, ViewGroup.LayoutParams.MatchParent, (int)gcVacationLine.RowHeight);

            LinearLayout viewParent = new LinearLayout(BaseContext);
            viewParent.Orientation = Orientation.Horizontal;

            viewParent.AddView(editView, gcVacationLine.MaxSwipeOffset / 2, (int)gcVacationLine.RowHeight);
            viewParent.AddView(deleteView, gcVacationLine.MaxSwipeOffset / 2, (int)gcVacationLine.RowHeight);

            SwipeView swipeView = new SwipeView(BaseContext);
            // The SwipeView holds the edit and delete parts side by side at grid row height and is
            // revealed when a row is swiped.
            swipeView.AddView(viewParent, gcVacationLine.MaxSwipeOffset, (int)gcVacationLine.RowHeight);

            gcVacationLine.RightSwipeView = swipeView;
            gcVacationLine.SwipeStarted += GcVacationLine_SwipeStarted;

            deleteView.Click += DeleteView_Click;
            editView.Click += EditView_Click;

            btnDelete.Click += BtnDelete_Click;
            btnSave.Click += BtnSave_Click;
            btnAdd.Click += BtnAdd_Click;

            // Every document date change asks for a new document number.
            dteDocumentDate.EditValueChanged += (a, b) =>
            {
                GetNextDocumentNumber();
            };

            // A long press only fetches a number when the field is empty, so an existing number is
            // never overwritten this way.
            txtDocumentNumber.LongClick += (a, b) =>
            {
                if (string.IsNullOrEmpty(DocumentNumber))
                {
                    GetNextDocumentNumber();
                }
            };

            // Lowers the possible-day count by one but not below zero. For example, "0" stays "0"
            // and "3" becomes "2".
            ibDayMinus.Click += (a, b) =>{
                int days = ToInt32(txePossibleDay.Text);
                if(days > 0){
                    txePossibleDay.Text = (days - 1).ToString();
                }
            };
            // Raises the possible-day count by one, with no upper limit.
            ibDayPlus.Click += (a, b) =>
            {
                int days = ToInt32(txePossibleDay.Text);
                txePossibleDay.Text = (days + 1).ToString();
            };
        }

        /// <summary>
        /// Takes the lines model and starts LoadInfo. LoadInfo is async void, so this method
        /// returns before the remote data arrives, and later errors are handled inside LoadInfo.
        /// </summary>
        public override void BindDataSources(Dictionary<string, object> dataSources)
        {
            try
            {
                vacationLine = Models["EmployeeVacationLine"] as List<EmployeeVacationLine>;
                LoadInfo();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Resets the screen for a new request. It starts a fresh EmployeeVacation, hides the
        /// delete and status areas, fills the figures from employeeInfo and sets the split count to
        /// zero. It relies on employeeInfo already being loaded; otherwise the exception is shown
        /// as an error.
        /// </summary>
        public override void ClearControls()
        {
            try
            {
                base.ClearControls();
                vacation = new EmployeeVacation();
                llDelete.Visibility = ViewStates.Gone;
                txeDirectorStatus.Visibility = ViewStates.Gone;
                btnSave.Text = "Хадгалах";
                llStatus.Visibility = ViewStates.Gone;
                txePossibleDay.Text = employeeInfo.PossibleVacationDay.ToString();
                txeWorkedYear.Text = employeeInfo.WorkedYear.ToString();
                txeDayOff.Text = employeeInfo.DayOff.ToString();
                txeLeftDays.Text = employeeInfo.LeftDays.ToString();
                txeSplitCount.Text = "0";
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }

        }

        /// <summary>
        /// Copies a loaded EmployeeVacation into the header controls. ActionInProgress is raised
        /// while the date and number are written, because those setters fire the change handlers
        /// wired in InitControls. The director comment row only appears when a comment exists.
        /// </summary>
        protected override void FillControls()
        {
            try
            {
                base.FillControls();
                ActionInProgress = true;
                vacation = (EmployeeVacation)Models["EmployeeVacation"];
                DocumentDate = vacation.DocumentDate;
                DocumentNumber = vacation.DocumentNumber;
                txeDirectorStatus.Text = vacation.DirectorEmployeeStatusName;
                txePossibleDay.Text = vacation.PossibleVacationDay.ToString();
                txeSplitCount.Text = vacation.SplitVacationCount.ToString();
                if (!string.IsNullOrEmpty(vacation.DirectorEmployeeComment))
                {
                    llDirectorComment.Visibility = ViewStates.Visible;
                    txeDirectorComment.Text = vacation.DirectorEmployeeComment;
                }
                ActionInProgress = false;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Runs the base checks, then the vacation-specific checks in order. Only the first failing
        /// check shows a warning and sets the result to false, so one problem is reported per save
        /// attempt.
        /// </summary>
        public override bool ValidateControls()
        {
            bool result = base.ValidateControls();
            bool isValid = false;
            // Groups the lines by BeginDate and keeps the dates used more than once. For example,
            // two lines starting on the same day give one tuple with count 2.
            List<Tuple<DateTime, int>> duplicateBeginDates = vacationLine
                            .GroupBy(x => new { x.BeginDate })
                            .Select(x => new Tuple<DateTime, int>(x.Key.BeginDate, x.Count()))
                            .Where(x => x.Item2 > 1)
                            .ToList();
            List<Tuple<DateTime, int>> duplicateEndDates = vacationLine
                            .GroupBy(x => new { x.EndDate })
                            .Select(x => new Tuple<DateTime, int>(x.Key.EndDate, x.Count()))
                            .Where(x => x.Item2 > 1)
                            .ToList();
            int sum = vacationLine.Sum(a => a.VacationDay);
            int splitCount = ToInt32(txeSplitCount.Text);

            // isValid becomes true when any line begins after it ends, and that case triggers the
            // third warning below.
            foreach (EmployeeVacationLine info in vacationLine)
            {
                if (info.BeginDate > info.EndDate)
                {
                    isValid = true;
                }
            }
    
            if (vacationLine == null || vacationLine.Count < 1)
            {
                result = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Ээлжийн амралт хоосон байх боломжгүй.", "Анхааруулга");
            }
            else if (cmbDirectorEmployee.SelectedValue == null || Convert.ToInt64(cmbDirectorEmployee.SelectedValue) == 0)
            {
                result = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Шууд удирдлага сонгогдоогүй байна.", "Анхааруулга");
            }
            else if (isValid == true)
            {
                result = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Амралт эхлэх огноо дуусах огнооноос их байх боломжгүй.", "Анхааруулга");
            }
            else if (duplicateBeginDates.Count > 0)
            {
                result = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Амралт эхлэх огноо давхардсан байна.", "Анхааруулга");
            }
            else if (duplicateEndDates.Count > 0)
            {
                result = false;
                UserInterfaceUtils.ShowNotificationWarning(this, "Амралт дуусах огноо давхардсан байна.", "Анхааруулга");
            }

            return result;
        }

        /// <summary>
        /// Copies the controls into the EmployeeVacation model before saving. The total VacationDay
        /// is the sum of all line days, for example lines of 3 and 4 days give 7. Both approval
        /// statuses are reset to Pending, and the owner is the current user. The entity status is
        /// ADDED in Add mode and MODIFIED otherwise.
        /// </summary>
        public override void FillModel()
        {
            try
            {

                base.FillModel();
                Document document = (Document)Models["Document"];
                vacation = (EmployeeVacation)Models["EmployeeVacation"];

                vacation.DocumentPkId = PkId;
                vacation.DocumentDate = DocumentDate;
                vacation.DocumentNumber = DocumentNumber;
                vacation.DocumentType = DocumentType;
                vacation.DirectorEmployeePkId = Convert.ToInt64(cmbDirectorEmployee.SelectedValue);
                vacation.PossibleVacationDay = ToInt32(txePossibleDay.Text);
                vacation.VacationDay = vacationLine.Sum(a => a.VacationDay);
                // Organization and department come from the employee record fetched in LoadInfo,
                // so this step needs LoadInfo to have finished.
                vacation.OrganizationPkId = employee.OrganizationPkId;
                vacation.DepartmentPkId = employee.DepartmentPkId;
                vacation.SplitVacationCount = ToInt32(txeSplitCount.Text);
                vacation.HREmployeeStatus = "Pending";
                vacation.DirectorEmployeeStatus = "Pending";
                vacation.EmployeePkId = ApplicationController.CurrentUser.PkId;
                vacation.Status = EntryMode == EntryMode.Add ? EntityStatus.ADDED : EntityStatus.MODIFIED;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }

        }

        /// <summary>
        /// Refreshes the grid only when the lines list exists, so the grid does not redraw against
        /// a missing source.
        /// </summary>
        public void RefreshData()
        {
            try
            {
                if (vacationLine != null)
                {
                    gcVacationLine.Refresh();
                }

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Shows a loading indicator and fetches three things one after another: the department
        /// lines, the worked-year figures and the current employee. It then binds the combo box and
        /// grid and fills the figures. The indicator is closed in finally whether or not the loads
        /// succeed.
        /// </summary>
        public async void LoadInfo()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                string customFilter = "(RequestType = 'RequestVacation' OR RequestType = 'RequestDirector')";
                departmentLines = new List<DepartmentLine>();
                employeeInfo = new EmployeeVacationDayWorkedYear();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    departmentLines = await businessLogic.GetDepartmentLines(customFilter);
                    employeeInfo = await businessLogic.GetVacationDayWorkedYear();
                    employee = await businessLogic.GetByPkId("Employee", CurrentUser.PkId) as Employee;
                }

                cmbDirectorEmployee.DropDownItemHeight = 30;
                cmbDirectorEmployee.Watermark = "Сонгоно уу.";
                cmbDirectorEmployee.DisplayMemberPath = "EmployeeName";
                // The combo box shows EmployeeName and returns EmployeePkId as SelectedValue,
                // which ValidateControls, FillModel and the save notification convert to a long.
                cmbDirectorEmployee.SelectedValuePath = "EmployeePkId";
                cmbDirectorEmployee.DataSource = departmentLines;

                #region gridcontrol
                gcVacationLine.AutoGenerateColumns = false;
                gcVacationLine.VerticalOverScrollMode = VerticalOverScrollMode.None;
                gcVacationLine.ScrollingMode = ScrollingMode.Pixel;
                gcVacationLine.AlternationCount = 2;
                gcVacationLine.ColumnSizer = ColumnSizer.Star;
                gcVacationLine.GridStyle.AlternatingRowColor = Color.ParseColor("#F8F8F8");
                gcVacationLine.AutoGenerateColumnsMode = AutoGenerateColumnsMode.SmartReset;
                gcVacationLine.AllowEditing = false;
                // Binding the grid to the same list instance lets the row handlers change
                // vacationLine directly and then call Refresh.
                gcVacationLine.ItemsSource = vacationLine;

                // Reads vacation, which ClearControls or FillControls set, to restore the saved
                // director choice.
                cmbDirectorEmployee.SelectedValue = vacation.DirectorEmployeePkId;
                txeWorkedYear.Text = employeeInfo.WorkedYear.ToString();
                txeDayOff.Text = employeeInfo.DayOff.ToString();
                txeLeftDays.Text = employeeInfo.LeftDays.ToString();
                // Only a new request takes the possible days from the server figures. An existing
                // request keeps the value FillControls wrote from the saved model.
                if (EntryMode == EntryMode.Add)
                    txePossibleDay.Text = employeeInfo.PossibleVacationDay.ToString();

                RefreshData();
                #region auto select employee
                // For a request not yet saved (PkId 0) that has exactly one possible director,
                // that director is picked automatically.
                if (vacation.PkId == 0 && departmentLines.Count == 1)
                {
                    cmbDirectorEmployee.SelectedValue = departmentLines.FirstOrDefault().EmployeePkId;
                }
                #endregion
                #endregion
                cmbDirectorEmployee.IsDropDownOpen = false;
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

        /// <summary>
        /// Builds a new row dialog and looks up its controls on each call. Each open therefore gets
        /// its own buttons and date editors, and handlers attached by the add or edit path stay
        /// with that dialog only. SetLayout(-1, -2) makes the dialog match the parent width and
        /// wrap its content height.
        /// </summary>
        void GetDialog()
        {
            vacationRowDialog = new Dialog(this);
            vacationRowDialog.SetContentView(Resource.Layout.dialog_vacation_line);
            dteBeginDate = (SmartDateEdit)vacationRowDialog.FindViewById(Resource.Id.dteBeginDate);
            dteEndDate = (SmartDateEdit)vacationRowDialog.FindViewById(Resource.Id.dteEndDate);
            txeVacationDay = (SmartEditText)vacationRowDialog.FindViewById(Resource.Id.txeVacationDay);
            txtDialogTitle = (SmartTextView)vacationRowDialog.FindViewById(Resource.Id.txtDialogTitle);
            btnAddRow = (SmartButton)vacationRowDialog.FindViewById(Resource.Id.btnAddRow);
            btnClose = (Button)vacationRowDialog.FindViewById(Resource.Id.btnClose);
            btnClose.Click += (a, b) => vacationRowDialog.Dismiss();
            vacationRowDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
            vacationRowDialog.Window.SetLayout(-1, -2);
            vacationRowDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
        }

        /// <summary>
        /// Opens the add-row dialog unless one more line would push the split count past five. For
        /// example, a count of "5" gives 6 and shows the warning. The dialog starts at today to
        /// tomorrow with 1 day shown, and any date change recalculates the days.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            int splitCount = ToInt32(txeSplitCount.Text) + 1;
            if(splitCount > 5){
                UserInterfaceUtils.ShowNotificationWarning(this, "Салгаж авах тоо 5-аас их байх боломжгүй.", "Анхааруулга");
                return;
            }
            GetDialog();
            string totalDays = "1";
            txtDialogTitle.Text = "Ээлжийн амралт нэмэх";
            dteBeginDate.EditValue = DateTime.Today;
            dteEndDate.EditValue = DateTime.Today.AddDays(1);
            // GetDateDiff writes txeVacationDay itself, so the shown day count follows each date
            // change. The local totalDays only gets the value dateDiff holds when the handler
            // runs.
            dteBeginDate.EditValueChanged += (s, ev) => {
                GetDateDiff();
                totalDays = dateDiff.ToString();
            };
            dteEndDate.EditValueChanged += (s, ev) => {
                GetDateDiff();
                totalDays = dateDiff.ToString();
            };
            txeVacationDay.Text = totalDays.ToString();
            btnAddRow.Click += BtnAddRow_Click;
            vacationRowDialog.Show();
        }

        /// <summary>
        /// Opens the dialog prefilled from the swiped row. A line that is already saved is marked
        /// MODIFIED as soon as the dialog opens, while a line still marked ADDED keeps that status
        /// so it is inserted, not updated.
        /// </summary>
        void EditView_Click(object sender, EventArgs e)
        {
            GetDialog();
            btnAddRow.Text = "Засах";
            txtDialogTitle.Text = "Ээлжийн амралт засах";
            dteBeginDate.EditValue = vacationLine[vacationLineIndex].BeginDate;
            dteEndDate.EditValue = vacationLine[vacationLineIndex].EndDate;
            txeVacationDay.Text = vacationLine[vacationLineIndex].VacationDay.ToString();
            if (vacationLine[vacationLineIndex].Status != EntityStatus.ADDED)
            {
                vacationLine[vacationLineIndex].Status = EntityStatus.MODIFIED;
            }
            dteBeginDate.EditValueChanged += (s, ev) => {
                GetDateDiff();
            };
            dteEndDate.EditValueChanged += (s, ev) => {
                GetDateDiff();
            };
            btnAddRow.Click += BtnAddRow_Click1;

            vacationRowDialog.Show();
        }

        /// <summary>
        /// Writes the edited dates and day count back into the swiped line in place. It then closes
        /// the swipe panel and the dialog and refreshes the grid.
        /// </summary>
        private void BtnAddRow_Click1(object sender, EventArgs e)
        {
            vacationLine[vacationLineIndex].BeginDate = dteBeginDate.DateTime;
            vacationLine[vacationLineIndex].EndDate = dteEndDate.DateTime;
            vacationLine[vacationLineIndex].VacationDay = ToInt32(txeVacationDay.Text);
            vacationLine[vacationLineIndex].DocumentPkId = PkId;
            gcVacationLine.ResetSwipeOffset();
            vacationRowDialog.Dismiss();
            gcVacationLine.Refresh();
        }

        /// <summary>
        /// Counts the vacation days between the dialog dates, both ends included, and writes the
        /// count to dateDiff and the day field. If the begin date is after the end date it only
        /// warns and returns, so the previous count stays.
        /// </summary>
        async void GetDateDiff()
        {
            if (dteBeginDate.DateTime > dteEndDate.DateTime)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Амралт эхлэх огноо дуусах огнооноос их байна", "Анхааруулга");
                return;
            }

            int totalDays = 0;
            DateTime beginDate = dteBeginDate.DateTime;
            DateTime endDate = dteEndDate.DateTime;
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                List<EmployeeTimeTableListModel> timeTable = new List<EmployeeTimeTableListModel>();
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // With timetable data, a day counts only when exactly one timetable entry has
                    // that date with IsWorkDay "Y" and the day is not a weekend.
                    timeTable = await businessLogic.GetEmployeeTimeTables(dteBeginDate.DateTime, dteEndDate.DateTime);
                }
                if (timeTable != null && timeTable.Count > 0)
                {
                    for (DateTime date = beginDate; date <= endDate; date = date.AddDays(1))
                    {
                        bool isWorkDay = timeTable.Where(a => a.Date == date && a.IsWorkDay == "Y").Count() == 1;
                        if (isWorkDay == true && date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                        {
                            totalDays++;
                        }
                    }
                }
                else
                {

                    // Without timetable data, every weekday counts. For example, Friday to Monday
                    // covers Fri, Sat, Sun and Mon, and gives 2.
                    for (DateTime date = beginDate; date <= endDate; date = date.AddDays(1))
                    {
                        if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                        {
                            totalDays++;
                        }
                    }
                }
                dateDiff = totalDays;
                txeVacationDay.Text = dateDiff.ToString();
            }
            catch
            {
                for (DateTime date = beginDate; date <= endDate; date = date.AddDays(1))
                {
                    if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                    {
                        totalDays++;
                    }
                }
                dateDiff = totalDays;
                txeVacationDay.Text = dateDiff.ToString();
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Appends a new ADDED line from the dialog values and raises the split count by one. The
        /// split count thus tracks lines added here and removed by DeleteView_Click.
        /// </summary>
        private void BtnAddRow_Click(object sender, EventArgs e)
        {
            int splitCount = ToInt32(txeSplitCount.Text) + 1;
            txeSplitCount.Text = splitCount.ToString();
            vacationLine.Add(new EmployeeVacationLine()
            {
                DocumentPkId = PkId,
                BeginDate = dteBeginDate.DateTime,
                EndDate = dteEndDate.DateTime,
                VacationDay = ToInt32(txeVacationDay.Text),
                Status = EntityStatus.ADDED
            });
            vacationRowDialog.Dismiss();
            gcVacationLine.Refresh();
        }

        /// <summary>
        /// Stores the swiped row's list position. The grid row index is one higher than the list
        /// index, so grid row 1 maps to vacationLine[0].
        /// </summary>
        void GcVacationLine_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            int rowIndex = e.RowIndex;
            vacationLineIndex = rowIndex - 1;
        }

        /// <summary>
        /// Saves only after validation passes. Only a newly added request then sends a push
        /// notification to the selected director. The two target strings name the iOS and Android
        /// screens to open. The activity closes after a successful save.
        /// </summary>
        async void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateControls())
                {
                    await Save();
                    if (EntryMode == EntryMode.Add)
                    {
                        string message = string.Format("Танд {0} - {1} -с ээлжийн амралтын хүсэлт ирлээ", CurrentUser.Id, CurrentUser.Name);
                        using (var businessLogic = new HREmployeeMobileBusinessLogic())
                        {
                            List<long> notificationUsers = new List<long>();
                            notificationUsers.Add(Convert.ToInt64(cmbDirectorEmployee.SelectedValue));
                            await businessLogic.SendNotification(notificationUsers, "Ээлжийн амралт", message, "SolmeVik.HREmployeeMobile.iOS;ApproveVacationListViewController", "SolmeVik.HREmployeeMobile;Activities.ApproveVacationActivity");
                        }
                    }
                    this.Finish();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Removes the swiped line and lowers the split count by one. A line already saved is
        /// marked DELETED and kept in the shared "Deleted" model list. A line still marked ADDED is
        /// just dropped, since it was never stored.
        /// </summary>
        void DeleteView_Click(object sender, EventArgs e)
        {
            var selectedItem = vacationLine[vacationLineIndex];
            int splitCount = ToInt32(txeSplitCount.Text) - 1;
            txeSplitCount.Text = splitCount.ToString();
            if (selectedItem.Status != EntityStatus.ADDED)
            {
                selectedItem.Status = EntityStatus.DELETED;
                (Models["Deleted"] as List<object>).Add(selectedItem);
            }
            vacationLine.RemoveAt(vacationLineIndex);

            gcVacationLine.Refresh();
        }

        /// <summary>
        /// Asks for confirmation, then deletes the whole document by PkId and the "Vacation"
        /// document type and closes the screen. Errors inside the confirmed action are shown there,
        /// and the outer catch only covers showing the question.
        /// </summary>
        void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт",
                        async () =>
                        {
                            try
                            {
                                UserInterfaceUtils.ShowLoading(this);
                                using (var businessLogic = new DocumentBusinessLogic())
                                {
                                    await businessLogic.DeleteDocument(PkId, DocumentType);
                                    UserInterfaceUtils.ShowNotificationInfo(this, string.Format("Амжилттай устгагдлаа."), "Амжилттай.");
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
                        }, null);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
