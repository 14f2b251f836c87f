/*
 * Drives a single employee leave request screen that can create, edit, show read-only, or delete
 * the request. InitControls binds the views, reads the leave entity and the isEditable and
 * isNewLeave flags from the starting intent, and sets which sections show or accept input. It then
 * hooks every date and time picker to GetDateDiff and the buttons to their handlers, and for a new
 * request starts SetEmployeeTimeTable in the background before calling LoadData. LoadData fills
 * the director and leave-type combo boxes, may replace the lunch-window fields with the
 * organization's values, and either creates a fresh EmployeeLeave or copies the existing one into
 * the controls. GetDateDiff recounts working minutes whenever a date or time changes,
 * BtnSave_Click validates and inserts or updates the shared employeeLeave, and BtnDelete_Click
 * deletes it after confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// Чөлөөний хүсэлтийн дэлгэрэнгүй
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Label = "Чөлөөний хүсэлт")]
    public class LeaveLineActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Ажилчны чөлөө
        /// </summary>
        private EmployeeLeave employeeLeave;
        /// <summary>
        /// Засварлах дэлгэц мөн эсэх
        /// </summary>
        private bool isEditable;
        /// <summary>
        /// Шинээр хүсэлт үүсгэх дэлгэц мөн эсэх
        /// </summary>
        private bool isNewLeave;
        /// <summary>
        /// Шууд удирдлага
        /// </summary>
        private Syncfusion.Android.ComboBox.SfComboBox cmbDirectorEmployee; 
        /// <summary>
        /// Чөлөөний төрөл
        /// </summary>
        private Syncfusion.Android.ComboBox.SfComboBox cmbLeaveSalaryStatus;
        /// <summary>
        /// Статус харуулах хэсэг
        /// </summary>
        private LinearLayout llStatus;
        /// <summary>
        /// Хадгалах, устгах хэсэг
        /// </summary>
        private LinearLayout llSaveDelete;
        /// <summary>
        /// Устгах хэсэг
        /// </summary>
        private LinearLayout llDelete;
        /// <summary>
        /// Шууд удирдлагын сэтгэгдэл харуулах хэсэг
        /// </summary>
        private LinearLayout llDirectorComment;
        /// <summary>
        /// Өдрийн тоо
        /// </summary>
        public SmartEditText txeTotalTime;
        /// <summary>
        /// Шалтгаан
        /// </summary>
        public SmartEditText txeDescription;
        /// <summary>
        /// Шууд удирдлагын статус
        /// </summary>
        public SmartEditText txeDirectorStatus;
        /// <summary>
        /// Шууд удирдлагын сэтгэгдэл
        /// </summary>
        public SmartEditText txeDirectorComment;
        /// <summary>
        /// Минутын тоо
        /// </summary>
        public SmartEditText txeTotalMinute;
        /// <summary>
        /// Эхлэх цаг
        /// </summary>
        private SmartTimePicker tpBeginTime;
        /// <summary>
        /// Дуусах цаг
        /// </summary>
        private SmartTimePicker tpEndTime;
        /// <summary>
        /// Устгах
        /// </summary>
        private Button btnDelete;
        /// <summary>
        /// Хадгалах
        /// </summary>
        private SmartButton btnSave;
        /// <summary>
        /// Эхлэх огноо
        /// </summary>
        private SmartDateEdit dteBeginDate;
        /// <summary>
        /// Дуусах огноо
        /// </summary>
        private SmartDateEdit dteEndDate;
        /// <summary>
        /// Үндсэн ажлын цагаас чөлөөт өдрөөр хасхаар сонгосон бол хасагдах үндсэн ажлын цаг 
        /// </summary>
        private int lunchBeginHour = 12;
        /// <summary>
        /// Үндсэн ажлын цагаас чөлөөт өдрөөр хасхаар сонгосон бол хасагдах үндсэн ажлын минут
        /// </summary>
        private int lunchBeginMinute = 30;
        /// <summary>
        /// Үндсэн ажлын цагаас чөлөөт өдрөөр хасхаар сонгосон бол хасагдах үндсэн ажлын цаг дуусах
        /// </summary>
        private int lunchEndHour = 13;
        /// <summary>
        /// Үндсэн ажлын цагаас чөлөөт өдрөөр хасхаар сонгосон бол хасагдах үндсэн ажлын минут дуусах
        /// </summary>
        private int lunchEndMinute = 30;

        /// <summary>
        /// Only sets the layout name; all view lookups happen later in InitControls.
        /// </summary>
        public LeaveLineActivity()
        {
            // InitControls finds every control by string id, so each id used there must exist in
            // this layout.
            LayoutName = "leave_request_line";
        }

        /// <summary>
        /// Control setup follows a fixed order: views are bound first, then the intent values that
        /// the visibility branches depend on, then event handlers, and LoadData runs last.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            cmbDirectorEmployee = ResourcesUtils.FindViewById<Syncfusion.Android.ComboBox.SfComboBox>(this, "cmbDirectorEmployee");
            cmbLeaveSalaryStatus = ResourcesUtils.FindViewById<Syncfusion.Android.ComboBox.SfComboBox>(this, "cmbLeaveSalaryStatus");

            llStatus = ResourcesUtils.FindViewById<LinearLayout>(this, "llStatus");
            llDirectorComment = ResourcesUtils.FindViewById<LinearLayout>(this, "llDirectorComment");

            llSaveDelete = ResourcesUtils.FindViewById<LinearLayout>(this, "llSaveDelete");
            llDelete = ResourcesUtils.FindViewById<LinearLayout>(this, "llDelete");

            txeTotalTime = ResourcesUtils.FindViewById<SmartEditText>(this, "txeTotalTime");
            txeTotalMinute = ResourcesUtils.FindViewById<SmartEditText>(this, "txeTotalMinute");
            txeDescription = ResourcesUtils.FindViewById<SmartEditText>(this, "txeDescription");

            tpBeginTime = ResourcesUtils.FindViewById<SmartTimePicker>(this, "tpBeginTime");
            tpEndTime = ResourcesUtils.FindViewById<SmartTimePicker>(this, "tpEndTime");

            txeDirectorStatus = ResourcesUtils.FindViewById<SmartEditText>(this, "txeDirectorStatus");
            txeDirectorComment = ResourcesUtils.FindViewById<SmartEditText>(this, "txeDirectorComment");

            btnDelete = ResourcesUtils.FindViewById<Button>(this, "btnDelete");
            btnSave = ResourcesUtils.FindViewById<SmartButton>(this, "btnSave");

            dteBeginDate = ResourcesUtils.FindViewById<SmartDateEdit>(this, "dteBeginDate");
            dteEndDate = ResourcesUtils.FindViewById<SmartDateEdit>(this, "dteEndDate");

            // Keeps the soft keyboard hidden when the screen opens, even though text fields are
            // present.
            Window.SetSoftInputMode(SoftInput.StateHidden);

            tpBeginTime.SetUI(SmartTimePicker.TextAlignment.Center, 18);
            tpEndTime.SetUI(SmartTimePicker.TextAlignment.Center, 18);

            // The entity can be null when the screen is opened for a new request, which is why the
            // director-comment check below tests it first.
            employeeLeave = Intent.GetObject<EmployeeLeave>("EmployeeLeave");
            isEditable = Intent.GetObject<bool>("isEditable");
            isNewLeave = Intent.GetObject<bool>("isNewLeave");

            // The director comment section stays hidden unless a non-empty comment was already
            // recorded on the request.
            if (employeeLeave != null && !string.IsNullOrEmpty(employeeLeave.DirectorEmployeeComment))
            {
                llDirectorComment.Visibility = ViewStates.Visible;
                txeDirectorComment.Text = employeeLeave.DirectorEmployeeComment;
            }

            // Засварлах эрхтэй хэсэг
            if (isEditable)
            {
                // Editable mode shows the status area together with the save/delete bar; for a new
                // request LoadData later hides the status and delete parts again.
                llStatus.Visibility = ViewStates.Visible;
                llSaveDelete.Visibility = ViewStates.Visible;
            }
            // Зөвхөн харуулах хэсэг
            else
            {
                // Read-only mode disables only the description, hour field and the two time
                // pickers; the date pickers, the combo boxes and the minute field are not touched
                // here.
                llStatus.Visibility = ViewStates.Visible;

                txeDescription.Enabled = false;
                txeTotalTime.Enabled = false;
                tpBeginTime.Enabled = false;
                tpEndTime.Enabled = false;
            }

            // All four date and time handlers call the same GetDateDiff, so any change to the
            // range recomputes the hour and minute totals; since GetDateDiff is async void, each
            // change starts its own timetable fetch.
            dteEndDate.EditValueChanged += (s, ev) =>
            {
                GetDateDiff();
            };

            dteBeginDate.EditValueChanged += (s, ev) =>
            {
                GetDateDiff();
            };

            tpBeginTime.EditValueChanged += (s, ev) =>
            {
                GetDateDiff();
            };

            tpEndTime.EditValueChanged += (s, ev) =>
            {
                GetDateDiff();
            };

            // Delete asks for confirmation before removing the request; save validates the form
            // before writing anything.
            btnDelete.Click += BtnDelete_Click;
            btnSave.Click += BtnSave_Click;

            //Шинэ хүсэлт нэмэх бол эхлээд ажилчны үндсэн ажлын цагаар өгөгдлийг бөглөнө.
            if (isNewLeave)
            {
                // Runs without being awaited, so it proceeds alongside LoadData; its UI changes
                // are posted back through RunOnUiThread inside SetEmployeeTimeTable.
                AsyncUtils.RunAsync(async () => { await SetEmployeeTimeTable(); });
            }

            // LoadData is async void, so InitControls returns before the combo boxes and field
            // values are filled.
            LoadData();
        }

        /// <summary>
        /// Any failure in fetching or parsing is caught here and shown as a load error, and the
        /// loading indicator is closed in finally whether loading succeeds or fails.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                List<DepartmentLine> departmentLines = new List<DepartmentLine>();
                // Leave-type choices come from the constant list with this key; the combo box
                // below shows their Name and uses their Id as the selected value.
                List<Constant> leaveSalaryStatus = ApplicationUtils.GetConstant("EmployeeLeaveSalaryStatus");
                // Restricts the director candidates to department lines whose RequestType is
                // either RequestLeave or RequestDirector.
                string requestTypeFilter = "(RequestType = 'RequestLeave' OR RequestType = 'RequestDirector')";

                Employee emp;
                using (var businessLogic = new BusinessLogic.HREmployeeMobileBusinessLogic())
                {
                    departmentLines = await businessLogic.GetDepartmentLines(requestTypeFilter);
                    // The signed-in user's own employee record is loaded to find the organization
                    // whose lunch window applies.
                    emp = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId) as Employee;

                    // The lunch fields keep their 12:30–13:30 defaults unless the employee has an
                    // organization and both of its lunch times are non-empty.
                    if (emp.OrganizationPkId != null)
                    {
                        Organization organization = await businessLogic.GetByPkId("Organization", (long)emp.OrganizationPkId) as Organization;
                        if (!string.IsNullOrEmpty(organization.LunchBeginTime) && !string.IsNullOrEmpty(organization.LunchEndTime))
                        {
                            // Times are expected as "HH:mm"; for example "12:30" splits into hour
                            // 12 and minute 30. A non-numeric part makes Convert.ToInt32 throw,
                            // and the catch below shows it as a load error.
                            var beginTimes = organization.LunchBeginTime.Split(":");
                            var endTimes = organization.LunchEndTime.Split(":");
                            lunchBeginHour = Convert.ToInt32(beginTimes[0]);
                            lunchBeginMinute = Convert.ToInt32(beginTimes[1]);

                            lunchEndHour = Convert.ToInt32(endTimes[0]);
                            lunchEndMinute = Convert.ToInt32(endTimes[1]);
                        }
                    }
                }

                //чөлөө
                cmbLeaveSalaryStatus.DropDownItemHeight = 30;
                cmbLeaveSalaryStatus.IndicatorTextSize = 14;
                cmbLeaveSalaryStatus.Watermark = "Сонгоно уу.";
                // Because SelectedValuePath is Id, assigning SelectedValue "UnPaid" below selects
                // the constant whose Id is "UnPaid".
                cmbLeaveSalaryStatus.DisplayMemberPath = "Name";
                cmbLeaveSalaryStatus.SelectedValuePath = "Id";
                cmbLeaveSalaryStatus.DataSource = leaveSalaryStatus;
                cmbLeaveSalaryStatus.ComboBoxMode = Syncfusion.Android.ComboBox.ComboBoxMode.Default;

                //Шууд удирдлага
                cmbDirectorEmployee.DropDownItemHeight = 30;
                cmbDirectorEmployee.IndicatorTextSize = 14;
                cmbDirectorEmployee.Watermark = "Сонгоно уу.";
                cmbDirectorEmployee.DisplayMemberPath = "EmployeeName";
                // The director's selected value is the EmployeePkId, which BtnSave_Click converts
                // to long and stores as DirectorEmployeePkId.
                cmbDirectorEmployee.SelectedValuePath = "EmployeePkId";
                cmbDirectorEmployee.DataSource = departmentLines;
                cmbDirectorEmployee.ComboBoxMode = Syncfusion.Android.ComboBox.ComboBoxMode.Default;

                //Шинэ хүсэлт
                if (isNewLeave && isEditable)
                {
                    // The new entity is what BtnSave_Click fills in; because its PkId is never
                    // assigned here, the save path takes the insert branch for PkId 0.
                    employeeLeave = new EmployeeLeave();
                    // A new request has nothing to delete and no director status yet, so those
                    // parts are hidden and only the save bar is shown.
                    llDelete.Visibility = ViewStates.Gone;
                    llStatus.Visibility = ViewStates.Gone;
                    txeDirectorStatus.Visibility = ViewStates.Gone;
                    llSaveDelete.Visibility = ViewStates.Visible;
                    cmbLeaveSalaryStatus.SelectedValue = "UnPaid";
                    // The director is pre-selected only when exactly one candidate is returned;
                    // with several, the user must choose.
                    if (departmentLines.Count == 1)
                        cmbDirectorEmployee.SelectedValue = departmentLines.FirstOrDefault().EmployeePkId;
                }
                else
                {
                    // Stored times are "HH:mm" strings; an empty value leaves the default zero
                    // TimeSpan, so that picker is set to 00:00.
                    var beginTimes = string.IsNullOrEmpty(employeeLeave.BeginTime) ? null : employeeLeave.BeginTime.Split(':');
                    TimeSpan beginTime = beginTimes != null ? new TimeSpan(Convert.ToInt32(beginTimes[0]), Convert.ToInt32(beginTimes[1]), 0) : default;
                    var endTimes = string.IsNullOrEmpty(employeeLeave.EndTime) ? null : employeeLeave.EndTime.Split(':');
                    TimeSpan endTime = endTimes != null ? new TimeSpan(Convert.ToInt32(endTimes[0]), Convert.ToInt32(endTimes[1]), 0) : default;

                    // TotalTime is stored as "hours:minutes", the same format BtnSave_Click
                    // writes, for example "8:00"; a value with no colon fills only the hour field.
                    var difTimes = string.IsNullOrEmpty(employeeLeave.TotalTime) ? null : employeeLeave.TotalTime.Split(':');
                    if (difTimes != null && difTimes.Count() > 1)
                    {
                        txeTotalTime.Text = difTimes[0];
                        txeTotalMinute.Text = difTimes[1];
                    }
                    else if (difTimes != null)
                    {
                        txeTotalTime.Text = difTimes[0];
                    }

                    dteBeginDate.EditValue = employeeLeave.BeginDate;
                    dteEndDate.EditValue = employeeLeave.EndDate;
                    txeDescription.Text = employeeLeave.Description;
                    tpBeginTime.SetTime(beginTime.Hours, beginTime.Minutes);
                    tpEndTime.SetTime(endTime.Hours, endTime.Minutes);
                    txeDirectorStatus.Text = employeeLeave.DirectorEmployeeStatusName;

                    // The combo box selections are applied only when a value was stored, so
                    // missing values leave the watermark showing.
                    if (employeeLeave.DirectorEmployeePkId != null)
                    {
                        cmbDirectorEmployee.SelectedValue = employeeLeave.DirectorEmployeePkId;
                    }

                    if (!string.IsNullOrEmpty(employeeLeave.LeaveSalaryStatus))
                    {
                        cmbLeaveSalaryStatus.SelectedValue = employeeLeave.LeaveSalaryStatus;
                    }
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
        /// The outer try only covers showing the confirmation dialog; the deletion itself runs
        /// inside the dialog callback with its own error handling.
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

                        using (var businessLogic = new BusinessLogic.HREmployeeMobileBusinessLogic())
                        {
                            // The request is deleted by its PkId, and the activity closes only
                            // after the delete call completes without throwing.
                            await businessLogic.Delete("EmployeeLeave", employeeLeave.PkId);
                        }

                        UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай устгагдлаа.", "Амжилттай.");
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

        /// <summary>
        /// Checks run in a fixed order and only the first failing one is reported; nothing is
        /// written unless every check passes.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            string succesMsg = string.Empty;
            TimeSpan beginTime = new TimeSpan(tpBeginTime.Hour, tpBeginTime.Minute, 0);
            TimeSpan endTime = new TimeSpan(tpEndTime.Hour, tpEndTime.Minute, 0);
            // Both total fields must parse as integers; otherwise a warning is shown and the
            // method returns before any other check.
            if (!int.TryParse(txeTotalTime.Text, out int totalHour) || !int.TryParse(txeTotalMinute.Text, out int totalMinute))
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Нийт цаг, минутын утгыг зөв оруулна уу.", "Анхааруулга");
                return;
            }
            // The TimeSpan constructor rolls minutes past 59 into hours, so 7 hours and 90 minutes
            // becomes 8:30 for the comparison below.
            TimeSpan totalTime = new TimeSpan(totalHour, totalMinute, 0);
            DateTime beginDateTime = dteBeginDate.DateTime + beginTime;
            DateTime endDateTime = dteEndDate.DateTime + endTime;
            // This is the plain wall-clock span between the two date-time points. For example
            // 09:00–18:00 on one day gives 9:00, so an entered total of 8:00 passes and 10:00 is
            // rejected as too large.
            TimeSpan validDifTime = endDateTime.Subtract(beginDateTime);

            // The date-only check comes first so a reversed date range gets its own message before
            // the combined date-time comparison.
            if (dteBeginDate.DateTime > dteEndDate.DateTime)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Эхлэх огноо дуусах огнооноос хойш байх боломжгүй.", "Анхааруулга");
            }
            else if (beginDateTime >= endDateTime)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Эхлэх цаг дуусах цагаас бага байх боломжгүй.", "Анхааруулга");
            }
            else if (validDifTime < totalTime)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Нийт цаг, минутын утга хэтэрсэн байна.", "Анхааруулга");
            }
            else if (cmbDirectorEmployee.SelectedValue == null)
            {
                UserInterfaceUtils.ShowNotificationWarning(this, "Шууд удирдлага сонгоогүй байна.", "Анхааруулга");
            }
            else if (cmbLeaveSalaryStatus.SelectedValue == null)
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

                    using (var businessLogic = new BusinessLogic.HREmployeeMobileBusinessLogic())
                    {
                        employeeLeave.BeginDate = dteBeginDate.DateTime;
                        employeeLeave.EndDate = dteEndDate.DateTime;
                        employeeLeave.Description = txeDescription.Text;
                        // Saved as "hours:minutes" with the text exactly as typed; LoadData splits
                        // on the colon to restore the two fields.
                        employeeLeave.TotalTime = txeTotalTime.Text + ":" + txeTotalMinute.Text;
                        // D2 zero-pads each part, so 9 hours and 5 minutes is stored as "09:05",
                        // which LoadData parses back with Split(':').
                        employeeLeave.BeginTime = tpBeginTime.Hour.ToString("D2") + ":" + tpBeginTime.Minute.ToString("D2");
                        employeeLeave.EndTime = tpEndTime.Hour.ToString("D2") + ":" + tpEndTime.Minute.ToString("D2");
                        employeeLeave.DirectorEmployeePkId = Convert.ToInt64(cmbDirectorEmployee.SelectedValue);
                        employeeLeave.LeaveSalaryStatus = Convert.ToString(cmbLeaveSalaryStatus.SelectedValue);

                        // PkId 0 marks a request never saved: it gets a new id, the current user
                        // as owner, and Pending for both the HR and director statuses before it is
                        // inserted.
                        if (employeeLeave.PkId == 0)
                        {
                            employeeLeave.PkId = EntityUtils.CreateNewPkId();
                            employeeLeave.EmployeePkId = ApplicationController.CurrentUser.PkId;
                            employeeLeave.HREmployeeStatus = "Pending";
                            employeeLeave.DirectorEmployeeStatus = "Pending";
                            employeeLeave.Status = EntityStatus.ADDED;
                            succesMsg = "Амжилттай илгээгдлээ.";
                            await businessLogic.Insert("EmployeeLeave", employeeLeave);
                            string message = $"Танд {ApplicationController.CurrentUser.Id} - {ApplicationController.CurrentUser.Name} -с чөлөөний хүсэлт ирлээ";
                            // After the insert, one notification goes to the selected director
                            // only; DirectorEmployeePkId was assigned just above from the combo
                            // box, so Value is set.
                            await businessLogic.SendNotification(new List<long> { employeeLeave.DirectorEmployeePkId.Value }, "Чөлөөний хүсэлт", message, "SolmeVik.HREmployeeMobile.iOS;ApproveLeaveListViewController", "SolmeVik.HREmployeeMobile;Activities.ApproveLeaveActivity");
                        }
                        else
                        {
                            // An existing request is updated in place; its owner and approval
                            // statuses are not changed on this path.
                            employeeLeave.Status = EntityStatus.MODIFIED;
                            succesMsg = "Амжилттай засварлалаа.";
                            await businessLogic.Update("EmployeeLeave", employeeLeave);
                        }
                    }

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
        /// Сонгосон хугацаан дахь ажлын цаг, минутыг тооцоолно.
        /// </summary>
        private async void GetDateDiff()
        {
            try
            {
                int minutes = 0;
                TimeSpan beginTime = new TimeSpan(tpBeginTime.Hour, tpBeginTime.Minute, 0);
                TimeSpan endTime = new TimeSpan(tpEndTime.Hour, tpEndTime.Minute, 0);
                DateTime beginDateTime = dteBeginDate.DateTime + beginTime;
                DateTime endDateTime = dteEndDate.DateTime + endTime;

                List<EmployeeTimeTableListModel> timeTables = new List<EmployeeTimeTableListModel>();
                using (var businessLogic = new BusinessLogic.HREmployeeMobileBusinessLogic())
                {
                    // Timetables are fetched by the date parts only, covering every day the minute
                    // loop below can reach.
                    timeTables = await businessLogic.GetEmployeeTimeTables(dteBeginDate.DateTime, dteEndDate.DateTime);
                }

                if (timeTables != null && timeTables.Count > 0)
                {
                    // Each minute uses the timetable whose Date matches that minute's calendar
                    // day, and counts only on days marked IsWorkDay "Y", inside that day's
                    // begin/end and outside its lunch window.
                    for (DateTime date = beginDateTime; date < endDateTime; date = date.AddMinutes(1))
                    {
                        EmployeeTimeTableListModel timeTable = timeTables.Where(a => a.Date.Date == date.Date).FirstOrDefault();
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
                    // With no timetable data, the schedule is Monday to Friday from 09:00 up to
                    // 18:00, minus the lunch window held in the lunch fields.
                    for (DateTime date = beginDateTime; date < endDateTime; date = date.AddMinutes(1))
                    {
                        DateTime lunchBeginTime = new DateTime(date.Year, date.Month, date.Day, lunchBeginHour, lunchBeginMinute, 0);
                        DateTime lunchEndTime = new DateTime(date.Year, date.Month, date.Day, lunchEndHour, lunchEndMinute, 0);

                        if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                        {
                            if (date.TimeOfDay.Hours >= 9 && date.TimeOfDay.Hours < 18)
                            {
                                // For example, Monday 09:00 to 18:00 with the default 12:30–13:30
                                // lunch is 540 minutes minus 60, giving 480 minutes, shown as "8"
                                // and "00".
                                if (date < lunchBeginTime || date >= lunchEndTime)
                                {
                                    minutes++;
                                }
                            }
                        }
                    }
                }
                // Days are folded into hours so long ranges still show in hours; 1500 minutes is 1
                // day 1 hour, shown as "25" and "00".
                TimeSpan t = TimeSpan.FromMinutes(minutes);
                txeTotalTime.Text = string.Format("{0}", t.Hours + t.Days * 24);
                txeTotalMinute.Text = string.Format("{0:D2}", t.Minutes);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Pre-fills a new request from the first timetable entry returned for the current date
        /// range: its start and end times, its date, and its working minutes outside lunch.
        /// </summary>
        private async Task SetEmployeeTimeTable()
        {
            using (BusinessLogic.HREmployeeMobileBusinessLogic businessLogic = new BusinessLogic.HREmployeeMobileBusinessLogic())
            {
                var timeTables = await businessLogic.GetEmployeeTimeTables(dteBeginDate.DateTime, dteEndDate.DateTime);

                if (timeTables != null && timeTables.Count > 0)
                {
                    int minutes = 0;
                    EmployeeTimeTableListModel timeTable = timeTables.FirstOrDefault();
                    // The loop spans exactly that day's working period, so the count is its length
                    // minus any lunch minutes inside it, or zero if IsWorkDay is not "Y".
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

                    TimeSpan totalHours = TimeSpan.FromMinutes(minutes);
                    // Control updates are posted to the UI thread because this method runs as a
                    // background task started from InitControls.
                    RunOnUiThread(() =>
                    {
                        tpBeginTime.SetTime(timeTable.BeginDateTime.Hour, timeTable.BeginDateTime.Minute);
                        tpEndTime.SetTime(timeTable.EndDateTime.Hour, timeTable.EndDateTime.Minute);

                        txeTotalTime.Text = string.Format("{0}", totalHours.Hours + totalHours.Days * 24);
                        txeTotalMinute.Text = string.Format("{0:D2}", totalHours.Minutes);

                        dteBeginDate.EditValue = timeTable.BeginDateTime.Date;
                        dteEndDate.EditValue = timeTable.EndDateTime.Date;
                    });
                }
                else
                {
                    //Үндсэн ажлын цаг картаа 8 цаг
                    RunOnUiThread(() =>
                    {
                        // The fallback total of 8:00 for 09:00–18:00 today matches what
                        // GetDateDiff's fallback count gives for a weekday with a one-hour lunch.
                        txeTotalTime.Text = "8";
                        txeTotalMinute.Text = "00";

                        tpBeginTime.SetTime(9, 0);
                        tpEndTime.SetTime(18, 0);

                        dteBeginDate.EditValue = DateTime.Today;
                        dteEndDate.EditValue = DateTime.Today;
                    });
                }
            }
        }
    }
}
