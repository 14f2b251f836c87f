/*
 * Shows one employee's time balance and request counts for a single month, which the user picks.
 * InitControls binds the views, wires the click handlers and calls LoadData for the current month.
 * LoadData asks the business logic for the range BeginDate–EndDate and fills the labels, showing
 * dashes or zeros for any missing part of the response. The month picker dialog changes
 * filterYear, filterMonth and date, then reloads. Tapping a count row opens a request list for the
 * same range and a fixed status, so filterYear and filterMonth drive both the loaded data and the
 * navigation.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using System;
using System.Collections.Generic;
using SolmeVik.Droid.Core;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using System.Linq;
using Java.Lang;
using Android.Content.PM;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// The screen is locked to portrait orientation.
    /// </summary>
    [Activity(Label = "Цагийн хяналт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmployeeTimeBalanceByKPIActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Shows the selected month and opens the month picker when tapped.
        /// </summary>
        private SmartTextView txtFilter;

        /// <summary>
        /// Sets the month and year the picker starts on. On confirm it becomes the first day of the
        /// chosen month, kept in step with filterYear and filterMonth.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Time labels are filled by LoadData with an "h:mm" value, or " - " for missing in/out
        /// times.
        /// </summary>
        private SmartTextView txtInTime,
        txtOutTime,
        txtMainTime,
        txtWorkedTime,
        txtLagTime,
        txtFurloughTime,
        txtOutWorkTime,
        txtAbsentTime,
        txtBreachTime,
        txtOtherTime;

        /// <summary>
        /// Request-count labels, one per request kind and status, filled by LoadData.
        /// </summary>
        private SmartTextView txtPendingLeave,
        txtApprovedLeave,
        txtCancelledLeave,
        txtPendingVacation,
        txtApprovedVacation,
        txtCancelledVacation,
        txtPendingOther,
        txtApprovedOther,
        txtCancelledOther;

        /// <summary>
        /// The queried month defaults to the current one and changes only in the picker's positive
        /// button handler.
        /// </summary>
        private int filterYear = DateTime.Now.Year;
        private int filterMonth = DateTime.Now.Month;

        /// <summary>
        /// Tap targets around the count labels; each opens a request list filtered by its own
        /// status.
        /// </summary>
        private LinearLayout llPendingLeave,
        llApprovedLeave,
        llCancelledLeave,
        llPendingVacation,
        llApprovedVacation,
        llCancelledVacation,
        llPendingOther,
        llApprovedOther,
        llCancelledOther;

        /// <summary>
        /// Only assigns LayoutName; the views are looked up later in InitControls.
        /// </summary>
        public EmployeeTimeBalanceByKPIActivity()
        {
            LayoutName = "time_balance_kpi";
        }

        /// <summary>
        /// BeginDate is midnight on the 1st of the filter month.
        /// </summary>
        private DateTime BeginDate
        {
            get { return new DateTime(filterYear, filterMonth, 1); }

        }

        /// <summary>
        /// DaysInMonth finds the last day, so for February it is the 29th in a leap year and the
        /// 28th otherwise. The value is midnight at the start of that day.
        /// </summary>
        private DateTime EndDate
        {
            get { return new DateTime(filterYear, filterMonth, DateTime.DaysInMonth(filterYear, filterMonth)); }
        }

        /// <summary>
        /// Each view is found by a resource name string, so every name here must match an id in the
        /// layout.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            txtFilter = ResourcesUtils.FindViewById<SmartTextView>(this, "txtFilter");
            txtInTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtInTime");
            txtOutTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtOutTime");
            txtMainTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtMainTime");
            txtWorkedTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtWorkedTime");
            txtLagTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtLagTime");
            txtFurloughTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtFurloughTime");
            txtOutWorkTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtOutWorkTime");
            txtAbsentTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAbsentTime");
            txtBreachTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtBreachTime");
            txtOtherTime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtOtherTime");

            txtPendingLeave = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPendingLeave");
            txtPendingLeave = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPendingLeave");
            txtApprovedLeave = ResourcesUtils.FindViewById<SmartTextView>(this, "txtApprovedLeave");
            txtCancelledLeave = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCancelledLeave");
            txtPendingVacation = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPendingVacation");
            txtApprovedVacation = ResourcesUtils.FindViewById<SmartTextView>(this, "txtApprovedVacation");
            txtCancelledVacation = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCancelledVacation");
            txtPendingOther = ResourcesUtils.FindViewById<SmartTextView>(this, "txtPendingOther");
            txtApprovedOther = ResourcesUtils.FindViewById<SmartTextView>(this, "txtApprovedOther");
            txtCancelledOther = ResourcesUtils.FindViewById<SmartTextView>(this, "txtCancelledOther");

            llPendingLeave = ResourcesUtils.FindViewById<LinearLayout>(this, "llPendingLeave");
            llApprovedLeave = ResourcesUtils.FindViewById<LinearLayout>(this, "llApprovedLeave");
            llCancelledLeave = ResourcesUtils.FindViewById<LinearLayout>(this, "llCancelledLeave");
            llPendingVacation = ResourcesUtils.FindViewById<LinearLayout>(this, "llPendingVacation");
            llApprovedVacation = ResourcesUtils.FindViewById<LinearLayout>(this, "llApprovedVacation");
            llCancelledVacation = ResourcesUtils.FindViewById<LinearLayout>(this,"llCancelledVacation");
            llPendingOther = ResourcesUtils.FindViewById<LinearLayout>(this, "llPendingOther");
            llApprovedOther = ResourcesUtils.FindViewById<LinearLayout>(this,"llApprovedOther");
            llCancelledOther = ResourcesUtils.FindViewById<LinearLayout>(this,"llCancelledOther");

            this.Window.SetSoftInputMode(SoftInput.AdjustPan);

            // The starting text uses "yyyy/MM" for the current month, which matches the defaults
            // of filterYear and filterMonth.
            txtFilter.Text = DateTime.Now.ToString("yyyy/MM");
            txtFilter.Click += TxtFilter_Click;

            // Each handler passes a fixed status string, which the target activity receives under
            // the "RequestStatus" key.
            llPendingLeave.Click += (object a, EventArgs b) => { ShowLeaveActivity("Pending"); };
            llApprovedLeave.Click += (object a, EventArgs b) => { ShowLeaveActivity("Approved"); };
            llCancelledLeave.Click += (object a, EventArgs b) => { ShowLeaveActivity("Cancelled"); };
            llPendingVacation.Click += (object a, EventArgs b) => { ShowVacationActivity("Pending");};
            llApprovedVacation.Click += (object a, EventArgs b) => { ShowVacationActivity("Approved"); };
            llCancelledVacation.Click += (object a, EventArgs b) => { ShowVacationActivity("Cancelled"); };
            llPendingOther.Click += (object a, EventArgs b) => { ShowOtherActivity("Pending"); };
            llApprovedOther.Click += (object a, EventArgs b) => { ShowOtherActivity("Approved"); };
            llCancelledOther.Click += (object a, EventArgs b) => { ShowOtherActivity("Cancelled"); };

            // Data loads only after every handler is wired, so the labels are filled for the
            // default month.
            LoadData();
        }

        /// <summary>
        /// Shows a loading indicator and fetches one response for the whole month. Exceptions are
        /// caught here because an async void method has no caller to report to, and finally closes
        /// the indicator whatever the outcome.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The response is read by three keys. Each value is cast with "as", so a value
                    // of another type becomes null and falls into the matching else branch below.
                    var response = await businessLogic.GetEmployeeTimeBalanceByKPI(BeginDate, EndDate);
                    var inOutData = response["InOutData"] as TimeTableInOutModel;
                    var timeBalanceLines = response["TimeBalanceLines"] as List<EmployeeTimeBalanceLineModel>;
                    var employeeRequestCountsData = response["RequestCounts"] as EmployeeRequestCountModel;

                    if (inOutData != null)
                    {
                        // An empty or null time string shows as " - " instead of a blank label.
                        txtInTime.Text = string.IsNullOrEmpty(inOutData.InTime) ? " - " : inOutData.InTime;
                        txtOutTime.Text = string.IsNullOrEmpty(inOutData.OutTime) ? " - " : inOutData.OutTime;

                        // Integer division and % split minutes into hours and minutes, and {1:00}
                        // pads the minutes to two digits: 65 gives "1:05" and 135 gives "2:15".
                        txtMainTime.Text = string.Format("{0}:{1:00}", inOutData.TotalWorkMinute / 60, inOutData.TotalWorkMinute % 60);
                    }
                    else
                    {
                        // With no in/out data the labels still get values, so a previous month's
                        // values are not left showing.
                        txtInTime.Text = txtOutTime.Text = " - ";
                        txtMainTime.Text = "0:00";
                    }

                    if (employeeRequestCountsData != null)
                    {
                        // The "#0" format always prints at least one digit, so a zero count shows
                        // as "0".
                        txtPendingLeave.Text = employeeRequestCountsData.LeavePendingCount.ToString("#0");
                        txtApprovedLeave.Text = employeeRequestCountsData.LeaveApprovedCount.ToString("#0");
                        txtCancelledLeave.Text = employeeRequestCountsData.LeaveCancelledCount.ToString("#0");
                        txtPendingVacation.Text = employeeRequestCountsData.VacationPendingCount.ToString("#0");
                        txtApprovedVacation.Text = employeeRequestCountsData.VacationApprovedCount.ToString("#0");
                        txtCancelledVacation.Text = employeeRequestCountsData.VacationCancelledCount.ToString("#0");
                        txtPendingOther.Text = employeeRequestCountsData.OtherPendingCount.ToString("#0");
                        txtApprovedOther.Text = employeeRequestCountsData.OtherApprovedCount.ToString("#0");
                        txtCancelledOther.Text = employeeRequestCountsData.OtherCancelledCount.ToString("#0");
                    }
                    else
                    {
                        txtPendingLeave.Text = txtApprovedLeave.Text = txtCancelledLeave.Text =
                        txtPendingVacation.Text = txtApprovedVacation.Text = txtCancelledVacation.Text =
                        txtPendingOther.Text = txtApprovedOther.Text = txtCancelledOther.Text = "0";
                    }

                    // A null or empty list resets every category to "0:00".
                    if (timeBalanceLines != null && timeBalanceLines.Count > 0)
                    {
                        // Each category sums its minutes over all lines, then formats the total as
                        // h:mm. For example, lines with 90 and 45 worked minutes give 135, shown
                        // as "2:15".
                        txtWorkedTime.Text = string.Format("{0}:{1:00}",
                            timeBalanceLines.Sum(a => a.WorkedMinute) / 60, timeBalanceLines.Sum(a => a.WorkedMinute) % 60);

                        txtLagTime.Text = string.Format("{0}:{1:00}", timeBalanceLines.Sum(a => a.LagMinute) / 60, timeBalanceLines.Sum(a => a.LagMinute) % 60);
                        txtFurloughTime.Text = string.Format("{0}:{1:00}", timeBalanceLines.Sum(a => a.FurloughMinute) / 60, timeBalanceLines.Sum(a => a.FurloughMinute) % 60);
                        txtOutWorkTime.Text = string.Format("{0}:{1:00}", timeBalanceLines.Sum(a => a.OutWorkMinute) / 60, timeBalanceLines.Sum(a => a.OutWorkMinute) % 60);
                        txtAbsentTime.Text = string.Format("{0}:{1:00}", timeBalanceLines.Sum(a => a.AbsentMinute) / 60, timeBalanceLines.Sum(a => a.AbsentMinute) % 60);
                        txtBreachTime.Text = string.Format("{0}:{1:00}", timeBalanceLines.Sum(a => a.BreachMinute) / 60, timeBalanceLines.Sum(a => a.BreachMinute) % 60);
                        txtOtherTime.Text = string.Format("{0}:{1:00}", timeBalanceLines.Sum(a => a.OtherMinute) / 60, timeBalanceLines.Sum(a => a.OtherMinute) % 60);
                    }
                    else
                    {
                        txtWorkedTime.Text = txtLagTime.Text = txtFurloughTime.Text = txtOutWorkTime.Text = txtAbsentTime.Text = txtBreachTime.Text = txtOtherTime.Text = "0:00";
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Shows the error with a fixed message. Labels filled before the exception keep
                // their values.
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// The returned dialog is not used; opening it is enough.
        /// </summary>
        private void TxtFilter_Click(object sender, EventArgs e)
        {
            OnCreateDialog();
        }

        /// <summary>
        /// Builds a month/year picker from an inflated layout. Months range from 1 to 12 and years
        /// from 1990 to the current year, and both start from the date field.
        /// </summary>
        private Dialog OnCreateDialog()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            LayoutInflater inflater = this.LayoutInflater;
            View dateTimePickerView = inflater.Inflate(Resource.Layout.monthyear_picker_layout, null);
            NumberPicker pickerYear = (NumberPicker)dateTimePickerView.FindViewById(Resource.Id.monthyear_picker_year);
            NumberPicker pickerMonth = (NumberPicker)dateTimePickerView.FindViewById(Resource.Id.monthyear_picker_month);
            pickerMonth.MinValue = 1;
            pickerMonth.MaxValue = 12;
            pickerMonth.Value = date.Month;
            pickerYear.MinValue = 1990;
            pickerYear.MaxValue = DateTime.Now.Year;
            pickerYear.Value = date.Year;
            // The positive handler writes "year/month" with no zero padding, so month 3 shows as
            // ".../3". It sets filterYear and filterMonth before LoadData so that BeginDate and
            // EndDate reflect the new month. Updating date makes the picker reopen on the chosen
            // month.
            builder.SetView(dateTimePickerView)
                .SetPositiveButton("Сонгох", delegate (object sender, DialogClickEventArgs e)
                {
                    txtFilter.Text = pickerYear.Value.ToString() + "/" + pickerMonth.Value.ToString();
                    filterYear = pickerYear.Value;
                    filterMonth = pickerMonth.Value;
                    date = new DateTime(pickerYear.Value, pickerMonth.Value, 1);
                    LoadData();
                })
                .SetNegativeButton("Болих", delegate (object sender, DialogClickEventArgs e) { builder.Dispose(); });
            builder.Create();
            // Show creates the dialog, displays it and returns it.
            return builder.Show();
        }

        /// <summary>
        /// Passes the same BeginDate and EndDate that LoadData used, so the list covers the month
        /// behind the counts.
        /// </summary>
        private void ShowLeaveActivity(string requestStatus)
        {
            ActivityUtils.StartActivity<LeaveRequestActivity>(this, new Dictionary<string, object>
            {
                { "BeginDate", BeginDate},
                { "EndDate", EndDate},
                { "RequestStatus", requestStatus }
            });
        }

        /// <summary>
        /// Same as ShowLeaveActivity, but opens the vacation request list.
        /// </summary>
        private void ShowVacationActivity(string requestStatus)
        {
            ActivityUtils.StartActivity<VacationRequestActivity>(this, new Dictionary<string, object>
            {
                { "BeginDate", BeginDate},
                { "EndDate", EndDate},
                { "RequestStatus", requestStatus }
            });
        }

        /// <summary>
        /// Same as ShowLeaveActivity, but opens the list for the other request kind.
        /// </summary>
        private void ShowOtherActivity(string requestStatus)
        {
            ActivityUtils.StartActivity<OtherLeaveRequestActivity>(this, new Dictionary<string, object>
            {
                { "BeginDate", BeginDate},
                { "EndDate", EndDate},
                { "RequestStatus", requestStatus }
            });
        }
    }
}
