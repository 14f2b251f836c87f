/*
 * Runs an Android screen where an employee creates, views, edits or deletes an EmployeeRequest
 * time request and sends new ones to a chosen director. InitControls binds the views and reads the
 * request and two flags from the Intent. It wires the date, time, button and reason handlers,
 * starts a timetable prefill for new requests, then calls LoadData, which fills the combos and
 * either starts an empty request or copies the stored one into the controls. Every date or time
 * change runs GetDateDiff, which counts working minutes between begin and end and writes them into
 * the total fields. BtnSave_Click checks these values and then inserts or updates the request, and
 * the reason picked in CmbReasonType_SelectionChanged (shared through selectedReason) loosens
 * those checks for reason value "10".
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
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.Android.ComboBox;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Бусад цагийн хүсэлт", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OtherLeaveLineActivity : SolmeVik.Droid.UI.BaseAppCompatActivity
    {
        #region Fields

        #region Controls

        private SfComboBox cmbDirectorEmployee;
        private SfComboBox cmbLeaveSalaryStatus;
        private SfComboBox cmbReasonType;
        /// <summary>
        /// Rows shown or hidden by edit mode and by reason; llEndDate, llEndTime, llTotalTime and
        /// llTotalMinute are hidden together when reason "10" is selected.
        /// </summary>
        LinearLayout llStatus, llSaveDelete, llDelete, llReason, llSalary, llDirectorComment, llEndTime, llEndDate, llTotalTime, llTotalMinute;
        private SmartEditText txeTotalTime, txeDescription, txeDirectorStatus, txeDirectorComment, txeTotalMinute;
        private SmartTextView txtTimeTitle, txtDateTitle;
        private SmartTimePicker tpBeginTime, tpEndTime;
        private Button btnDelete;
        private SmartButton btnSave;
        private SmartDateEdit dteBeginDate, dteEndDate;

        #endregion


        /// <summary>
        /// Request being shown or edited; it comes from the Intent and LoadData replaces it with a
        /// new empty instance when isNewLeave and isEditable are both true. Save and delete read
        /// and write this object directly.
        /// </summary>
        EmployeeRequest employeeRequest;
        /// <summary>
        /// Read from the Intent in InitControls; true shows the save and delete row, false disables
        /// the description, total hour field and both time pickers.
        /// </summary>
        bool isEditable;
        /// <summary>
        /// Read from the Intent; true starts the timetable prefill and, together with isEditable,
        /// makes LoadData create a fresh request.
        /// </summary>
        bool isNewLeave;
        /// <summary>
        /// Value of the chosen reason constant, set only in CmbReasonType_SelectionChanged; it
        /// stays null until a selection arrives, and BtnSave_Click refuses to save while it is
        /// empty.
        /// </summary>
        string selectedReason;

        #endregion

        public OtherLeaveLineActivity() : base()
        {
            // Layout resource for this screen; it contains salary controls that InitControls hides
            // because this screen uses the reason picker instead.
            this.LayoutName = "leave_request_line";
        }

        #region methods
        public override void InitControls()
        {
            base.InitControls();

            this.cmbDirectorEmployee = this.FindViewById<SfComboBox>("cmbDirectorEmployee");
            this.cmbLeaveSalaryStatus = this.FindViewById<SfComboBox>("cmbLeaveSalaryStatus");
            this.cmbReasonType = this.FindViewById<SfComboBox>("cmbReasonType");

            this.llStatus = this.FindViewById<LinearLayout>("llStatus");
            this.llSalary = this.FindViewById<LinearLayout>("llSalary");
            this.llReason = this.FindViewById<LinearLayout>("llReason");
            this.llEndTime = this.FindViewById<LinearLayout>("llEndTime");
            this.llEndDate = this.FindViewById<LinearLayout>("llEndDate");
            this.llSaveDelete = this.FindViewById<LinearLayout>("llSaveDelete");
            this.llDirectorComment = this.FindViewById<LinearLayout>("llDirectorComment");
            this.llTotalMinute = this.FindViewById<LinearLayout>("llTotalMinute");
            this.llTotalTime = this.FindViewById<LinearLayout>("llTotalTime");
            this.llDelete = this.FindViewById<LinearLayout>("llDelete");

            this.txeTotalTime = this.FindViewById<SmartEditText>("txeTotalTime");
            this.txeTotalMinute = this.FindViewById<SmartEditText>("txeTotalMinute");
            this.txeDescription = this.FindViewById<SmartEditText>("txeDescription");
            
            this.tpBeginTime = this.FindViewById<SmartTimePicker>("tpBeginTime");
            this.tpEndTime = this.FindViewById<SmartTimePicker>("tpEndTime");
            
            this.txeDirectorComment = this.FindViewById<SmartEditText>("txeDirectorComment");
            this.txeDirectorStatus = this.FindViewById<SmartEditText>("txeDirectorStatus");

            this.btnDelete = this.FindViewById<Button>("btnDelete");
            this.btnSave = this.FindViewById<SmartButton>("btnSave");
            this.dteBeginDate = this.FindViewById<SmartDateEdit>("dteBeginDate");
            this.dteEndDate = this.FindViewById<SmartDateEdit>("dteEndDate");
            
            this.txtTimeTitle = this.FindViewById<SmartTextView>("txtTimeTitle");
            this.txtDateTitle = this.FindViewById<SmartTextView>("txtDateTitle");

            // Keeps the soft keyboard closed when the screen first opens.
            Window.SetSoftInputMode(SoftInput.StateHidden);

            // The salary row and combo are hidden and the reason row is forced visible, so the
            // shared layout shows reason selection for this request type.
            llSalary.Visibility = ViewStates.Gone;
            cmbLeaveSalaryStatus.Visibility = ViewStates.Gone;
            cmbReasonType.Visibility = ViewStates.Visible;
            llReason.Visibility = ViewStates.Visible;

            this.tpBeginTime.SetUI(SmartTimePicker.TextAlignment.Center, 18);
            this.tpEndTime.SetUI(SmartTimePicker.TextAlignment.Center, 18);

            // The request may be null here for a new entry, which is why the director-comment
            // check below tests for null first.
            employeeRequest = this.Intent.GetObject<EmployeeRequest>("EmployeeRequest");
            isEditable = Intent.GetObject<bool>("isEditable");
            isNewLeave = Intent.GetObject<bool>("isNewLeave");

            // The director comment row appears only when the stored request already carries a
            // non-empty director comment.
            if (employeeRequest != null && !string.IsNullOrEmpty(employeeRequest.DirectorEmployeeComment))
            {
                llDirectorComment.Visibility = ViewStates.Visible;
                txeDirectorComment.Text = employeeRequest.DirectorEmployeeComment;
            }

            // In read-only mode the status row stays visible, but only the description, total
            // hours and time pickers are disabled; the date editors, minute field and combos keep
            // their enabled state.
            if (isEditable)
            {
                llStatus.Visibility = ViewStates.Visible;
                llSaveDelete.Visibility = ViewStates.Visible;
            }
            else
            {
                llStatus.Visibility = ViewStates.Visible;
                txeDescription.Enabled = false;
                txeTotalTime.Enabled = false;
                tpBeginTime.Enabled = false;
                tpEndTime.Enabled = false;
            }

            // Each change to either date or either time recomputes the totals, so any manual edit
            // of the total hour or minute fields lasts only until the next date or time change.
            this.dteEndDate.EditValueChanged += (s, ev) => { GetDateDiff(); };
            this.dteBeginDate.EditValueChanged += (s, ev) => { GetDateDiff(); };
            this.tpBeginTime.EditValueChanged += (s, ev) =>
            {
                GetDateDiff();
            };
            this.tpEndTime.EditValueChanged += (s, ev) =>
            {
                GetDateDiff();
            };

            this.btnDelete.Click += BtnDelete_Click;
            this.btnSave.Click += BtnSave_Click;
            this.cmbReasonType.SelectionChanged += CmbReasonType_SelectionChanged;

            // The prefill is handed to AsyncUtils.RunAsync rather than awaited here, so LoadData
            // below starts without waiting for it; SetEmployeeTimeTable posts its own control
            // updates to the UI thread.
            if (isNewLeave)
                AsyncUtils.RunAsync(async () =>
                {
                    await SetEmployeeTimeTable();
                });

            this.LoadData();
        }

        /// <summary>
        /// Loads director candidates and lunch hours, sets up both combos, then fills the form for
        /// a new or existing request. Because the method is async void, every error is caught and
        /// shown here, and the loading overlay is closed in finally even after a failure.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                var DepartmentLines = new List<DepartmentLine>();
                // Reason options come from the application constants under "Reason"; each item
                // exposes Name and Value, which the combo binds to below.
                var ReasonTypes = ApplicationUtils.GetConstant("Reason");

                // Director candidates are department lines whose RequestType is either
                // RequestOther or RequestDirector.
                string dirFilter = $"(RequestType = 'RequestOther' OR RequestType = 'RequestDirector')";
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    DepartmentLines = await businessLogic.GetDepartmentLines(dirFilter);

                    // The current user's Employee record leads to their organization, whose lunch
                    // window replaces the defaults only when both its begin and end strings are
                    // present.
                    var employee = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId) as Employee;

                    if (employee.OrganizationPkId != null)
                    {
                        var organization = await businessLogic.GetByPkId("Organization", (long)employee.OrganizationPkId) as Organization;

                        if (!string.IsNullOrEmpty(organization.LunchBeginTime) && !string.IsNullOrEmpty(organization.LunchEndTime))
                        {
                            // Lunch times are split on the colon, so "12:00" gives hour 12 and
                            // minute 0; the results overwrite the 12:30–13:30 defaults that
                            // GetDateDiff uses when no time tables come back.
                            string[] begin = organization.LunchBeginTime.Split(":");
                            string[] end = organization.LunchEndTime.Split(":");

                            lunchBeginHour = Convert.ToInt32(begin[0]);
                            lunchBeginMinute = Convert.ToInt32(begin[1]);
                            lunchEndHour = Convert.ToInt32(end[0]);
                            lunchEndMinute = Convert.ToInt32(end[1]);
                        }
                    }
                }

                this.cmbReasonType.DropDownItemHeight = 30;
                this.cmbReasonType.IndicatorTextSize = 14;
                this.cmbReasonType.Watermark = "Сонгоно уу.";
                this.cmbReasonType.DisplayMemberPath = "Name";
                this.cmbReasonType.SelectedValuePath = "Value";
                // SelectedValue of this combo is the constant's Value, which BtnSave_Click
                // converts to long for ReasonPkId.
                this.cmbReasonType.DataSource = ReasonTypes;
                this.cmbReasonType.ComboBoxMode = ComboBoxMode.Suggest;

                this.cmbDirectorEmployee.DropDownItemHeight = 30;
                this.cmbDirectorEmployee.IndicatorTextSize = 14;
                this.cmbDirectorEmployee.Watermark = "Сонгоно уу.";
                this.cmbDirectorEmployee.DisplayMemberPath = "EmployeeName";
                // SelectedValue of this combo is the candidate's EmployeePkId, which BtnSave_Click
                // converts to long for DirectorEmployeePkId.
                this.cmbDirectorEmployee.SelectedValuePath = "EmployeePkId";
                this.cmbDirectorEmployee.DataSource = DepartmentLines;
                this.cmbDirectorEmployee.ComboBoxMode = ComboBoxMode.Suggest;

                // A new editable request starts from an empty EmployeeRequest, and BtnSave_Click
                // inserts rather than updates while its PkId is 0; status and delete controls are
                // hidden because nothing has been stored yet.
                if (isNewLeave && isEditable)
                {
                    employeeRequest = new EmployeeRequest();
                    this.llStatus.Visibility = ViewStates.Gone;
                    this.txeDirectorStatus.Visibility = ViewStates.Gone;
                    this.llDelete.Visibility = ViewStates.Gone;
                    this.btnSave.Visibility = ViewStates.Visible;

                    // When exactly one director candidate exists, it is preselected so the user
                    // does not have to choose.
                    if (DepartmentLines.Count == 1)
                        this.cmbDirectorEmployee.SelectedValue = DepartmentLines.FirstOrDefault().EmployeePkId;
                }
                else
                {
                    // Stored times have the form "hours:minutes", so "08:30" becomes a TimeSpan of
                    // 8 h 30 min; an empty string leaves a zero span and the picker shows 00:00.
                    var beginTime = string.IsNullOrEmpty(employeeRequest.BeginTime) ? null : employeeRequest.BeginTime.Split(':');
                    TimeSpan beginTimeSpan = beginTime != null ? new TimeSpan(Convert.ToInt32(beginTime[0]), Convert.ToInt32(beginTime[1]), 0) : new TimeSpan();

                    var endTime = string.IsNullOrEmpty(employeeRequest.EndTime) ? null : employeeRequest.EndTime.Split(':');
                    TimeSpan endTimeSpan = endTime != null ? new TimeSpan(Convert.ToInt32(endTime[0]), Convert.ToInt32(endTime[1]), 0) : new TimeSpan();


                    // TotalTime is stored as "hours:minutes"; "7:30" fills 7 and 30, while a value
                    // without a colon fills only the hour field.
                    var totalTime = string.IsNullOrEmpty(employeeRequest.TotalTime) ? null : employeeRequest.TotalTime.Split(':');
                    if (totalTime != null && totalTime.Count() > 1)
                    {
                        this.txeTotalTime.Text = totalTime[0];
                        this.txeTotalMinute.Text = totalTime[1];
                    }
                    else if (totalTime != null)
                    {
                        this.txeTotalTime.Text = totalTime[0];
                    }

                    this.dteBeginDate.EditValue = employeeRequest.BeginDate;
                    this.dteEndDate.EditValue = employeeRequest.EndDate;
                    this.txeDescription.Text = employeeRequest.Description;
                    this.tpBeginTime.SetTime(beginTimeSpan.Hours, beginTimeSpan.Minutes);
                    this.tpEndTime.SetTime(endTimeSpan.Hours, endTimeSpan.Minutes);
                    this.txeDirectorStatus.Text = employeeRequest.DirectorEmployeeStatusName;

                    // Director and reason are preselected only when the stored request has them
                    // set.
                    if (employeeRequest.DirectorEmployeePkId != null)
                        this.cmbDirectorEmployee.SelectedValue = employeeRequest.DirectorEmployeePkId;

                    if (employeeRequest.ReasonPkId != null)
                        this.cmbReasonType.SelectedValue = employeeRequest.ReasonPkId;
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

        /// <summary>
        /// Deletion runs only inside the confirmation callback; it removes the request by its PkId
        /// and closes the screen. The outer catch covers showing the dialog, and the inner one
        /// covers the delete call itself.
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

                        using (var businessLogic = new HREmployeeMobileBusinessLogic())
                        {
                            await businessLogic.Delete("EmployeeRequest", this.employeeRequest.PkId);
                        }

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай устгагдлаа.", "Амжилттай.");

                        this.Finish();
                    }
                    catch (Exception exx)
                    {
                        UserInterfaceUtils.ShowError(this, exx, "Алдаа");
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
        /// Runs the checks in order and shows a warning for the first one that fails, in which case
        /// nothing is saved; only when all pass does it insert or update the request.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            var succesMsg = string.Empty;

            // Begin and end moments are the date editor value plus the picker time; total fields
            // that do not parse as numbers count as 0.
            TimeSpan beginTimeSpan = new TimeSpan(tpBeginTime.Hour, tpBeginTime.Minute, 0);
            TimeSpan endTimeSpan = new TimeSpan(tpEndTime.Hour, tpEndTime.Minute, 0);
            int.TryParse(txeTotalTime.Text, out int totalHour);
            int.TryParse(this.txeTotalMinute.Text, out int totalMinute);
            TimeSpan totalTimeSpan = new TimeSpan(totalHour, totalMinute, 0);

            DateTime beginDateTime = dteBeginDate.DateTime + beginTimeSpan;
            DateTime endDateTime = dteEndDate.DateTime + endTimeSpan;
            // For example, begin 09:00 and end 18:00 on the same date give a span of 9 h, so a
            // total of 8 h passes the check below while 10 h fails it.
            TimeSpan diffDateSpan = endDateTime.Subtract(beginDateTime);

            // The first four checks apply only when the reason is not "10"; for that reason only
            // the director, reason and description are required.
            if (dteBeginDate.DateTime > dteEndDate.DateTime && selectedReason != "10")
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Эхлэх огноо дуусах огнооноос хойш байх боломжгүй.", "Анхааруулга");
            }
            else if (diffDateSpan < totalTimeSpan && selectedReason != "10")
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Нийт цаг, минутын утга хэтэрсэн байна.", "Анхааруулга");
            }
            else if (string.IsNullOrEmpty(txeTotalTime.Text) && selectedReason != "10")
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Заавал бөглөх талбаруудыг бөглөнө үү.", "Анхааруулга");
            }
            else if (beginDateTime >= endDateTime && selectedReason != "10")
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Эхлэх цаг дуусах цагаас бага байх боломжгүй.", "Анхааруулга");
            }
            else if (cmbDirectorEmployee.SelectedValue == null)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Шууд удирдлага сонгоогүй байна.", "Анхааруулга");
            }
            else if (string.IsNullOrEmpty(selectedReason))
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Чөлөөний төрөл сонгоогүй байна.", "Анхааруулга");
            }
            else if (string.IsNullOrEmpty(txeDescription.Text))
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Шалтгаанаа бичнэ үү.", "Анхааруулга");
            }
            else
            {
                try
                {
                    UserInterfaceUtils.ShowLoading(this);

                    using (var businessLogic = new HREmployeeMobileBusinessLogic())
                    {
                        this.employeeRequest.BeginDate = dteBeginDate.DateTime;
                        // For reason "10" the end date and end time copy the begin values, so the
                        // stored request covers a single moment.
                        this.employeeRequest.EndDate = selectedReason != "10" ? dteEndDate.DateTime : dteBeginDate.DateTime;
                        this.employeeRequest.Description = this.txeDescription.Text;
                        // The hour and minute texts are joined with a colon; LoadData later splits
                        // TotalTime on that colon to refill both fields.
                        this.employeeRequest.TotalTime =
                            $"{string.Format("{0:00}", this.txeTotalTime.Text)}:{string.Format("{0:00}", this.txeTotalMinute.Text)}";
                        // D2 formatting turns 9:05 into "09:05", the same "hours:minutes" form
                        // that LoadData parses back.
                        this.employeeRequest.BeginTime = this.tpBeginTime.Hour.ToString("D2") + ":" + this.tpBeginTime.Minute.ToString("D2");
                        this.employeeRequest.EndTime = selectedReason != "10" ? this.tpEndTime.Hour.ToString("D2") + ":" + this.tpEndTime.Minute.ToString("D2") : this.tpBeginTime.Hour.ToString("D2") + ":" + this.tpBeginTime.Minute.ToString("D2");
                        this.employeeRequest.DirectorEmployeePkId = Convert.ToInt64(this.cmbDirectorEmployee.SelectedValue);
                        this.employeeRequest.ReasonPkId = Convert.ToInt64(this.cmbReasonType.SelectedValue);
                        // LogDate is set only for reason "10": TimeSpan.Parse of "09:05" adds 9 h
                        // 5 min to the begin date; for other reasons it is null.
                        this.employeeRequest.LogDate = selectedReason == "10" ? dteBeginDate.DateTime.Add(TimeSpan.Parse(employeeRequest.BeginTime)) : null as DateTime?;

                        // PkId 0 marks a request that has never been stored: it receives a new id,
                        // the current user as owner, Pending for both statuses and ADDED status
                        // before the insert.
                        if (this.employeeRequest.PkId == 0)
                        {
                            this.employeeRequest.PkId = SolmeVik.FENVOTRO.Common.EntityUtils.CreateNewPkId();
                            this.employeeRequest.EmployeePkId = ApplicationController.CurrentUser.PkId;
                            this.employeeRequest.HREmployeeStatus = "Pending";
                            this.employeeRequest.DirectorEmployeeStatus = "Pending";
                            this.employeeRequest.Status = SolmeVik.FENVOTRO.Common.EntityStatus.ADDED;

                            succesMsg = "Амжилттай илгээгдлээ.";

                            await businessLogic.Insert("EmployeeRequest", this.employeeRequest);

                            // The notification text carries the current user's Id and Name so the
                            // director can see who sent the request.
                            string message = $"Танд {ApplicationController.CurrentUser.Id} - {ApplicationController.CurrentUser.Name} -с цагийн хүсэлт ирлээ";

                            List<long> pkIdList = new List<long>();
                            // Only the selected director receives the notification; the last two
                            // arguments are strings naming the approval screens for each platform.
                            pkIdList.Add((long)this.employeeRequest.DirectorEmployeePkId);

                            await businessLogic.SendNotification(pkIdList,
                                                                 "Бусад цагийн хүсэлт",
                                                                 message, "SolmeVik.HREmployeeMobile.iOS;ApproveOtherLeaveListViewController",
                                                                 "SolmeVik.HREmployeeMobile;Activities.ApproveOtherLeaveActivity");
                        }

                        else
                        {
                            // An existing request is marked MODIFIED and updated in place, with no
                            // notification sent.
                            this.employeeRequest.Status = SolmeVik.FENVOTRO.Common.EntityStatus.MODIFIED;
                            succesMsg = "Амжилттай засварлалаа.";
                            await businessLogic.Update("EmployeeRequest", this.employeeRequest);
                        }
                    }

                    // The success message appears and the screen closes only after the insert or
                    // update, and for new requests the notification, complete without an
                    // exception.
                    UserInterfaceUtils.ShowNotificationInfo(this, succesMsg, "Амжилттай.");

                    this.Finish();
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex, "Хадгалахад алдаа гарлаа.");
                }
                finally
                {
                    UserInterfaceUtils.CloseLoading();
                }
            }
        }

        /// <summary>
        /// Default lunch window of 12:30–13:30, used only by GetDateDiff when no time tables are
        /// returned; LoadData may overwrite it from the organization.
        /// </summary>
        int lunchBeginHour = 12;
        int lunchBeginMinute = 30;

        int lunchEndHour = 13;
        int lunchEndMinute = 30;

        /// <summary>
        /// Counts working minutes from the begin moment to the end moment one minute at a time,
        /// then writes hours and minutes into the total fields. With time tables, a minute counts
        /// when its date's entry is a workday ("Y"), lies inside that entry's begin and end, and
        /// falls outside its lunch. Without them, a minute counts on weekdays between 09:00 and
        /// 17:59 outside the lunch fields.
        /// </summary>
        async void GetDateDiff()
        {
            try
            {
                int minutes = 0;

                TimeSpan beginTimeSpan = new TimeSpan(this.tpBeginTime.Hour, this.tpBeginTime.Minute, 0);
                TimeSpan endTimeSpan = new TimeSpan(this.tpEndTime.Hour, this.tpEndTime.Minute, 0);

                DateTime beginDate = this.dteBeginDate.DateTime + beginTimeSpan;
                DateTime endDate = this.dteEndDate.DateTime + endTimeSpan;

                List<EmployeeTimeTableListModel> timeTables = new List<EmployeeTimeTableListModel>();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // Time tables are requested for the date editors' values alone, without the
                    // picker times.
                    timeTables = await businessLogic.GetEmployeeTimeTables(dteBeginDate.DateTime, dteEndDate.DateTime);
                }

                if (timeTables != null && timeTables.Count > 0)
                {
                    // Each one-minute step looks up the entry for its own calendar date, so a
                    // two-day range takes 2880 steps, each scanning the list.
                    for (DateTime date = beginDate; date < endDate; date = date.AddMinutes(1))
                    {
                        var timeTable = timeTables.Where(a => a.Date.Date == date.Date).FirstOrDefault();

                        if (timeTable.IsWorkDay == "Y" && date >= timeTable.BeginDateTime && date < timeTable.EndDateTime)
                        {
                            if (date < timeTable.BeginLunchDateTime || date >= timeTable.EndLunchDateTime)
                            {
                                minutes++;
                            }
                        }
                    }
                }
                else
                {


                    // For example, a weekday from 08:00 to 14:00 with lunch 12:30–13:30 counts
                    // 09:00–12:30 (210) and 13:30–14:00 (30), giving 240 minutes, shown as 4 and
                    // 00.
                    for (DateTime date = beginDate; date < endDate; date = date.AddMinutes(1))
                    {
                        var beginLunch = new DateTime(date.Year, date.Month, date.Day, lunchBeginHour, lunchBeginMinute, 0);
                        var endLunch = new DateTime(date.Year, date.Month, date.Day, lunchEndHour, lunchEndMinute, 0);

                        if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                        {
                            if (date.TimeOfDay.Hours >= 9 && date.TimeOfDay.Hours < 18)
                            {
                                if (date < beginLunch || date >= endLunch)
                                {
                                    minutes++;
                                }
                            }
                        }
                    }
                }

                // Whole days are folded into the hour figure, so 1500 minutes (1 day 1 hour) shows
                // as 25 hours and minute field 00.
                var totalHours = TimeSpan.FromMinutes(minutes);

                this.txeTotalTime.Text = string.Format("{0}", totalHours.Hours + totalHours.Days * 24);
                this.txeTotalMinute.Text = string.Format("{0:D2}", totalHours.Minutes);
            }
            catch (Exception ex)
            {
                // This method is async void and runs from event handlers, so its exceptions have
                // to be caught and shown here.
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
        /// <summary>
        /// A null selection is ignored and leaves the previous selectedReason in place. Value "10"
        /// retitles the begin fields and hides the end date, end time and totals; any other value
        /// restores the begin titles and shows them again.
        /// </summary>
        private void CmbReasonType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Value == null)
            {
                return;
            }

            // Combo items are Constant entities, and their Value string is what the save checks
            // compare against "10".
            this.selectedReason = (e.Value as SolmeVik.FENVOTRO.Entity.Constant).Value;

            if (!string.IsNullOrEmpty(selectedReason) && selectedReason == "10")
            {
                this.txtDateTitle.Text = "Бүртгэл нөхөх огноо :";
                this.txtTimeTitle.Text = "Бүртгүүлэх цаг :";

                llEndDate.Visibility = dteEndDate.Visibility = llEndTime.Visibility = tpEndTime.Visibility = llTotalMinute.Visibility = llTotalTime.Visibility = txeTotalMinute.Visibility =
                 this.txeTotalTime.Visibility = ViewStates.Gone;

            }
            else
            {
                this.txtDateTitle.Text = "Эхлэх огноо :";
                this.txtTimeTitle.Text = "Эхлэх цаг :";

                llEndDate.Visibility = dteEndDate.Visibility = llEndTime.Visibility = tpEndTime.Visibility = llTotalMinute.Visibility = llTotalTime.Visibility = txeTotalMinute.Visibility =
                 this.txeTotalTime.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Prefills a new request from the first time table returned for the current date editor
        /// range: pickers and dates take that entry's begin and end, and the totals are its workday
        /// minutes outside lunch. With no entries, it falls back to today from 09:00 to 18:00 with
        /// 8 hours, which equals nine hours minus a one-hour lunch.
        /// </summary>
        private async System.Threading.Tasks.Task SetEmployeeTimeTable()
        {
            using (var businessLogic = new HREmployeeMobileBusinessLogic())
            {
                var timeTables = await businessLogic.GetEmployeeTimeTables(dteBeginDate.DateTime, dteEndDate.DateTime);
                if (timeTables != null && timeTables.Count > 0)
                {
                    int minutes = 0;
                    var timeTable = timeTables.FirstOrDefault();

                    // The loop runs only over the entry's own begin-to-end span, so minutes are
                    // counted only when the entry is a workday; for example, 09:00–18:00 with
                    // lunch 13:00–14:00 gives 480 minutes, shown as 8 and 00.
                    for (DateTime date = timeTable.BeginDateTime; date < timeTable.EndDateTime; date = date.AddMinutes(1))
                    {
                        if (timeTable.IsWorkDay == "Y" && date >= timeTable.BeginDateTime && date < timeTable.EndDateTime)
                        {
                            if (date < timeTable.BeginLunchDateTime || date >= timeTable.EndLunchDateTime)
                            {
                                minutes++;
                            }
                        }
                    }

                    var totalHours = TimeSpan.FromMinutes(minutes);

                    // Control updates are posted with RunOnUiThread so they run on the UI thread
                    // whatever thread the await resumes on.
                    RunOnUiThread(new System.Action(() =>
                    {
                        this.tpBeginTime.SetTime(timeTable.BeginDateTime.Hour, timeTable.BeginDateTime.Minute);
                        this.tpEndTime.SetTime(timeTable.EndDateTime.Hour, timeTable.EndDateTime.Minute);
                        this.txeTotalTime.Text = string.Format("{0}", totalHours.Hours + totalHours.Days * 24);
                        this.txeTotalMinute.Text = string.Format("{0:D2}", totalHours.Minutes);
                        dteBeginDate.EditValue = timeTable.BeginDateTime.Date;
                        dteEndDate.EditValue = timeTable.EndDateTime.Date;
                    }));
                }
                else
                {
                    RunOnUiThread(new System.Action(() =>
                    {
                        this.txeTotalTime.Text = "8";
                        this.txeTotalMinute.Text = "00";
                        this.tpBeginTime.SetTime(9, 0);
                        this.tpEndTime.SetTime(18, 0);
                        dteBeginDate.EditValue = DateTime.Today;
                        dteEndDate.EditValue = DateTime.Today;
                    }));
                }
            }
        }

        #endregion
    }
}
