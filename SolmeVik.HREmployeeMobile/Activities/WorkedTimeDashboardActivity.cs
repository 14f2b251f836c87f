/*
 * Builds a worked-time dashboard for one employee chosen in a picker. After the views are bound,
 * LoadDirectorData asks the business logic which departments the signed-in user directs. It turns
 * them into a filter criteria for the picker and fills the picker with the user's own record. The
 * picker's Filled event drives LoadDashboardData, which fetches six named lists, writes totals and
 * averages into text views, and feeds yearly charts and current-versus-previous-year monthly
 * charts. The SeriesRendered handlers and their flags share state with OnBackPressed, which holds
 * back navigation while some filled charts have not rendered a second time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using Com.Syncfusion.Charts;
using Java.Util;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Ажилласан цагийн хяналт", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class WorkedTimeDashboardActivity : BaseAppCompatActivity
    {
        #region Controls

        /// <summary>
        /// Three yearly column charts (hours, days and overtime) and four charts that compare the
        /// current year with the previous one month by month.
        /// </summary>
        SfChart chartWorkedHourByYear;
        SfChart chartWorkedDayByYear;
        SfChart chartOverTimeByYear;
        SfChart chartWorkedDayByMonth;
        SfChart chartOverTimeByMonth;
        SfChart chartWorkOvertime;
        SfChart chartWeekendOvertime;

        /// <summary>
        /// Summary figures written by LoadDashboardData as whole numbers followed by a unit word.
        /// </summary>
        SmartTextView txtWorkedPercent;
        SmartTextView txtSumWorkedHour;
        SmartTextView txtSumWorkedDay;
        SmartTextView txtAverageHour;
        SmartTextView txtAverageDay;
        SmartTextView txtSumOvertime;
        SmartTextView txtAllWorked;
        SmartTextView txtWeekendOvertime;
        SmartTextView txtSumLag;

        ScrollView svWorked;
        SolmeVik.Droid.Controls.Inherited.SmartImageView imgNullWorked;
        /// <summary>
        /// Employee picker. Its criteria limits which employees can be chosen, and its Filled event
        /// reloads the dashboard for the chosen PkId.
        /// </summary>
        CodeEdit cdeEmployee;
        /// <summary>
        /// Filter card, made visible only when the signed-in user directs at least one department.
        /// </summary>
        CardView llFilter;
        #endregion

        #region Variables
        #endregion

        #region Constructor, Events, Init Control & Data 
        public WorkedTimeDashboardActivity()
        {
            //Set activity layout name in xml for App layout manager        
            this.LayoutName = "timebalance_dashboard";
        }

        /// <summary>
        /// Reads 0 when the picker returns no key, and LoadDashboardData treats 0 as no employee
        /// chosen. The setter writes straight to the picker's PkId.
        /// </summary>
        private long EmployeePkId
        {
            get { return cdeEmployee.GetPkId() ?? 0; }
            set { cdeEmployee.PkId = value; }
        }

        //Хаяг бүр дээр хэрэглэгдэхээр энд init control хийгээд өгнө ( Тухайн activity-д байгаа controllolуудыг init хийнэ. Дуудах ёстой. )
        public override void InitControls()
        {
            // A failure while binding views or wiring events is shown in an error dialog instead
            // of ending the activity.
            try
            {
                // The base setup runs before this activity looks up its own views.
                base.InitControls();
                #region Control Initilization
                // Views are found by name string, so each name must match an id in the
                // timebalance_dashboard layout.
                svWorked = ResourcesUtils.FindViewById<ScrollView>(this, "svWorked");
                imgNullWorked = ResourcesUtils.FindViewById<SolmeVik.Droid.Controls.Inherited.SmartImageView>(this, "imgNullWorked");
                txtWorkedPercent = ResourcesUtils.FindViewById<SmartTextView>(this, "txtWorkedPercent");
                txtSumWorkedHour = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSumWorkedHour");
                txtSumWorkedDay = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSumWorkedDay");
                txtAverageHour = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAverageHour");
                txtAverageDay = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAverageDay");
                txtSumOvertime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSumOvertime");
                txtAllWorked = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAllWorked");
                txtWeekendOvertime = ResourcesUtils.FindViewById<SmartTextView>(this, "txtWeekendOvertime");
                txtSumLag = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSumLag");
                chartWorkedHourByYear = ResourcesUtils.FindViewById<SfChart>(this, "chartWorkedHourByYear");
                chartWorkedDayByYear = ResourcesUtils.FindViewById<SfChart>(this, "chartWorkedDayByYear");
                chartOverTimeByYear = ResourcesUtils.FindViewById<SfChart>(this, "chartOverTimeByYear");
                chartWorkedDayByMonth = ResourcesUtils.FindViewById<SfChart>(this, "chartWorkedDayByMonth");
                chartOverTimeByMonth = ResourcesUtils.FindViewById<SfChart>(this, "chartOverTimeByMonth");
                chartWorkOvertime = ResourcesUtils.FindViewById<SfChart>(this, "chartWorkOvertime");
                chartWeekendOvertime = ResourcesUtils.FindViewById<SfChart>(this, "chartWeekendOvertime");
                cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
                llFilter = ResourcesUtils.FindViewById<CardView>(this, "llFilter");
                #endregion
                #region Add Events

                // Each chart's render handler counts renders, so the back button can be held until
                // the charts have redrawn after their data is assigned.
                chartOverTimeByMonth.SeriesRendered += ChartOverTimeByMonth_SeriesRendered;
                chartOverTimeByYear.SeriesRendered += ChartOverTimeByYear_SeriesRendered;
                chartWorkedDayByMonth.SeriesRendered += ChartWorkedDayByMonth_SeriesRendered;
                chartWorkedDayByYear.SeriesRendered += ChartWorkedDayByYear_SeriesRendered;
                chartWorkedHourByYear.SeriesRendered += ChartWorkedHourByYear_SeriesRendered;
                chartWorkOvertime.SeriesRendered += ChartWorkOvertime_SeriesRendered;
                chartWeekendOvertime.SeriesRendered += ChartWeekendOvertime_SeriesRendered;

                #endregion

                // Keeps the soft keyboard hidden when the screen opens.
                Window.SetSoftInputMode(SoftInput.StateHidden);

                cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
                // The handler is attached before LoadDirectorData runs, so the picker fill at the
                // end of that method can reach LoadDashboardData.
                cdeEmployee.Filled += CdeEmployee_Filled;

                // This is an async void call that is not awaited. InitControls returns while the
                // lookups are still running, and their errors are handled inside LoadDirectorData.
                LoadDirectorData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }


        /// <summary>
        /// One flag per chart, set on that chart's second SeriesRendered event. isChartsFilled
        /// turns true only after LoadDashboardData has given data to every chart.
        /// </summary>
        private bool isWorkedHourRendered = false;
        private bool isWorkedDayRendered = false;
        private bool isOvertimeRendered = false;
        private bool isWorkedDayMonthRendered = false;
        private bool isOvertimeMonthRendered = false;
        private bool isWorkOvertimeRendered = false;
        private bool isWeekendOvertimeRendered = false;
        private bool isChartsFilled = false;
        /// <summary>
        /// Per-chart render counters. They only move from 0 to 1 and are never reset, so every
        /// render after the first sets the matching flag.
        /// </summary>
        private int workedHourCount = 0;
        private int workedDayCount = 0;
        private int overtimeCount = 0;
        private int workedDayMonthCount = 0;
        private int overtimeMonthCount = 0;
        private int workOvertimeCount = 0;
        private int weekendOvertimeCount = 0;

        /// <summary>
        /// The first render event only raises weekendOvertimeCount from 0 to 1 and returns. The
        /// second and any later event set isWeekendOvertimeRendered.
        /// </summary>
        private void ChartWeekendOvertime_SeriesRendered(object sender, EventArgs e)
        {
            if (weekendOvertimeCount == 0)
            {
                weekendOvertimeCount++;
                return;
            }
            isWeekendOvertimeRendered = true;
        }

        /// <summary>
        /// Same two-step pattern for chartWorkOvertime.
        /// </summary>
        private void ChartWorkOvertime_SeriesRendered(object sender, EventArgs e)
        {
            if (workOvertimeCount == 0)
            {
                workOvertimeCount++;
                return;
            }
            isWorkOvertimeRendered = true;
        }

        /// <summary>
        /// Same two-step pattern for chartWorkedHourByYear.
        /// </summary>
        private void ChartWorkedHourByYear_SeriesRendered(object sender, EventArgs e)
        {
            if (workedHourCount == 0)
            {
                workedHourCount++;
                return;
            }
            isWorkedHourRendered = true;
        }

        /// <summary>
        /// Same two-step pattern for chartWorkedDayByYear.
        /// </summary>
        private void ChartWorkedDayByYear_SeriesRendered(object sender, EventArgs e)
        {
            if (workedDayCount == 0)
            {
                workedDayCount++;
                return;
            }
            isWorkedDayRendered = true;
        }

        /// <summary>
        /// Same two-step pattern for chartWorkedDayByMonth.
        /// </summary>
        private void ChartWorkedDayByMonth_SeriesRendered(object sender, EventArgs e)
        {
            if (workedDayMonthCount == 0)
            {
                workedDayMonthCount++;
                return;
            }
            isWorkedDayMonthRendered = true;
        }

        /// <summary>
        /// Same two-step pattern for chartOverTimeByYear.
        /// </summary>
        private void ChartOverTimeByYear_SeriesRendered(object sender, EventArgs e)
        {
            if (overtimeCount == 0)
            {
                overtimeCount++;
                return;
            }
            isOvertimeRendered = true;
        }

        /// <summary>
        /// Same two-step pattern for chartOverTimeByMonth.
        /// </summary>
        private void ChartOverTimeByMonth_SeriesRendered(object sender, EventArgs e)
        {
            if (overtimeMonthCount == 0)
            {
                overtimeMonthCount++;
                return;
            }
            isOvertimeMonthRendered = true;
        }

        /// <summary>
        /// Back is ignored once the charts are filled and any of the five listed charts has not
        /// reached its second render. For example, if chartOverTimeByMonth has rendered only once,
        /// pressing back does nothing. Before data loads, or if loading threw, isChartsFilled is
        /// false and back works normally. The work-overtime and weekend-overtime flags are not part
        /// of this check.
        /// </summary>
        public override void OnBackPressed()
        {
            if (isChartsFilled
                && (!isWorkedHourRendered
                || !isOvertimeMonthRendered
                || !isOvertimeRendered
                || !isWorkedDayMonthRendered
                || !isWorkedDayRendered))
                return;

            base.OnBackPressed();
        }

        /// <summary>
        /// Sets the picker's criteria from the departments the user directs, then selects the user
        /// in the picker. Callers cannot await this async void method, so the loading dialog is
        /// closed in finally on every path.
        /// </summary>
        private async void LoadDirectorData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // These starting values are replaced by the awaited results below.
                List<Department> directorDepartments = new List<Department>();
                Employee currEmployee = new Employee();

                // The two lookups run one after the other, and the business logic object is
                // disposed once both have returned.
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorDepartments = await businessLogic.GetDirectorDepartments();
                    // The as-cast gives null if the record is not an Employee; the PkId reads
                    // below would then throw into the catch block.
                    currEmployee = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId) as Employee;
                }

                // Builds a quoted, comma-separated key list for an IN clause. Example: keys 5 and
                // 9 first give '5' and then '5', '9'.
                string departmentPkIds = string.Empty;
                if(directorDepartments != null && directorDepartments.Count > 0)
                {
                    foreach(Department dep in directorDepartments)
                    {
                        if (!string.IsNullOrEmpty(departmentPkIds))
                            departmentPkIds = string.Format("{0}, '{1}'", departmentPkIds, dep.PkId);
                        else
                            departmentPkIds = string.Format("'{0}'", dep.PkId.ToString());
                    }

                    // The filter card is shown only on this branch, that is, for users who direct
                    // a department.
                    llFilter.Visibility = ViewStates.Visible;
                }

                // Three cases decide the criteria. With no directed departments, the picker holds
                // only the user's own record. When the directed departments exclude the user's own
                // department, the criteria adds the user by PkId. Otherwise the IN clause alone
                // already covers the user's department.
                string criteria = string.Empty;
                if(string.IsNullOrEmpty(departmentPkIds))
                {
                    criteria = string.Format("PkId ={0}", currEmployee.PkId);
                }
                else if(!departmentPkIds.Contains(currEmployee.DepartmentPkId.ToString()))
                {
                    // AND binds tighter than OR, so this reads (state AND department) OR own PkId.
                    // That keeps the user's own record selectable.
                    criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + departmentPkIds + ") OR PkId = " + currEmployee.PkId.ToString();
                }
                else
                {
                    criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + departmentPkIds + ")";
                }

                // The criteria is set before FillByPkId, so the user's record is filled under the
                // new filter.
                cdeEmployee.SolmeVik.Criteria = criteria;
                cdeEmployee.FillByPkId(currEmployee.PkId);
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
        /// This guard returns before the loading dialog is shown, so that path needs no
        /// CloseLoading.
        /// </summary>
        private async void LoadDashboardData()
        {
            if(EmployeePkId == 0)
            {
                UserInterfaceUtils.ShowWarning(this, "Ажилтан сонгогдоогүй байна", "Анхааруулга", null);
                return;
            }

            try
            {
                UserInterfaceUtils.ShowLoading(this);

                Dictionary<string, object> retValue = new Dictionary<string, object>();
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The first argument names the data set to fetch. The result is a dictionary
                    // of lists keyed by name.
                    retValue = await businessLogic.GetEmployeeTimeBalanceData("WorkedTimeDashboard", EmployeePkId);
                }

                // A missing key throws and lands in the catch block. A value of another type
                // becomes null through the as-cast.
                List<TimeBalanceDashboardModel> lstWorkedTime = retValue["WorkedTime"] as List<TimeBalanceDashboardModel>;
                List<TimeBalanceDashboardModel> lstWorkedDay = retValue["WorkedDay"] as List<TimeBalanceDashboardModel>;
                List<TimeBalanceDashboardModel> lstOverTime = retValue["OverTime"] as List<TimeBalanceDashboardModel>;
                List<TimeBalanceDashboardModel> lstWorkOverTime = retValue["WorkOvertime"] as List<TimeBalanceDashboardModel>;
                List<TimeBalanceDashboardModel> lstWeekendOvertime = retValue["WeekendOvertime"] as List<TimeBalanceDashboardModel>;
                List<TimeBalanceDashboardModel> lstSumLag = retValue["SumLag"] as List<TimeBalanceDashboardModel>;

                #region Tsag tootsoolol

                // The percent is the Value2 total over the Value1 total in integer arithmetic, so
                // it is truncated. Example: Value1 sums to 160 and Value2 to 150, giving
                // 150*100/160 = 93 %. A zero Value1 total shows 0 instead of dividing by zero.
                if (lstWorkedTime != null && lstWorkedTime.Count > 0)
                {
                    int workedTime = lstWorkedTime.Sum(a => a.Value1);
                    int actuallyTime = lstWorkedTime.Sum(a => a.Value2);
                    txtWorkedPercent.Text = string.Format("{0:N0} %", workedTime > 0 ? (actuallyTime * 100 / workedTime) : 0);

                    txtSumWorkedHour.Text = string.Format("{0:N0} цаг", lstWorkedTime.Sum(a => a.Value2));
                    // The average is the Value2 total divided by the row count, also truncated.
                    // Example: 150 over 4 rows gives 37.
                    txtAverageHour.Text = string.Format("{0:N0} цаг", lstWorkedTime.Count > 0 ? (lstWorkedTime.Sum(a => a.Value2) / lstWorkedTime.Count) : 0);
                }
                else
                {
                    txtWorkedPercent.Text = "0 %";
                    txtSumWorkedHour.Text = "0 цаг";
                    txtAverageHour.Text = "0 цаг";
                }

                // Collapses the rows to one point per year, with the Value2 total stored in
                // Value1, because FillChart always plots Value1 against Year.
                List<TimeBalanceDashboardModel> workedHourList = lstWorkedTime.GroupBy(l => l.Year)
                    .Select(a => new TimeBalanceDashboardModel
                    {
                        Year = a.First().Year,
                        Value1 = a.Sum(c => c.Value2),
                    }).ToList();

                FillChart("Жил", "Ажилласан цаг", chartWorkedHourByYear, workedHourList);

                #endregion

                #region Ажилласан хоног

                if (lstWorkedDay != null && lstWorkedDay.Count > 0)
                {
                    // The day average is truncated as well. Example: DayCount totals of 45 over 2
                    // rows show 22.
                    txtSumWorkedDay.Text = string.Format("{0:N0} өдөр", lstWorkedDay.Sum(a => a.DayCount));
                    txtAverageDay.Text = string.Format("{0:N0} өдөр", lstWorkedDay.Count > 0 ? (lstWorkedDay.Sum(a => a.DayCount) / lstWorkedDay.Count) : 0);
                }
                else
                {
                    txtSumWorkedDay.Text = "0 өдөр";
                    txtAverageDay.Text = "0 өдөр";
                }

                // Total worked time adds the Value2 total of the hours list to the Value1 total of
                // the overtime list, and a null list counts as 0. Example: 150 + 12 shows 162.
                txtAllWorked.Text = string.Format("{0:N0} цаг", (lstWorkedTime == null ? 0 : lstWorkedTime.Sum(a => a.Value2)) + (lstOverTime == null ? 0 : lstOverTime.Sum(a => a.Value1)));
                txtWeekendOvertime.Text = string.Format("{0:N0} цаг", lstWeekendOvertime == null ? 0 : lstWeekendOvertime.Sum(a => a.Value1));
                txtSumLag.Text = string.Format("{0:N0} цаг", lstSumLag == null ? 0 : lstSumLag.Sum(a => a.Value1));

                // One point per year, with the DayCount total moved into Value1 for FillChart.
                List<TimeBalanceDashboardModel> workedDayList = lstWorkedDay.GroupBy(l => l.Year)
                    .Select(a => new TimeBalanceDashboardModel
                    {
                        Year = a.First().Year,
                        Value1 = a.Sum(c => c.DayCount),
                    }).ToList();

                FillChart("Жил", "Ажилласан өдөр", chartWorkedDayByYear, workedDayList);

                // Splits the rows into the current and previous calendar year by DateTime.Now.
                // Each part is padded to twelve months and sorted by Month, so both series share
                // the same twelve categories in order.
                List<TimeBalanceDashboardModel> workedDayDataCurr = FillMonthData(lstWorkedDay.Where(a => a.Year == DateTime.Now.Year).ToList(), DateTime.Now.Year)
                    .OrderBy(a => a.Month).ToList();

                List<TimeBalanceDashboardModel> workedDayDataMinus1 = FillMonthData(lstWorkedDay.Where(a => a.Year == DateTime.Now.Year - 1).ToList(), DateTime.Now.Year - 1)
                    .OrderBy(a => a.Month).ToList();

                // FillComparableChart plots DayCount, which matches the field summed for the day
                // figures.
                FillComparableChart("Сар", "Ажилласан өдөр", chartWorkedDayByMonth, workedDayDataCurr, workedDayDataMinus1);

                #endregion

                #region Илүү цаг

                // The overtime total sums Value1, which is the same field the overtime charts
                // plot.
                if (lstOverTime != null && lstOverTime.Count > 0)
                {
                    txtSumOvertime.Text = string.Format("{0:N0} цаг", lstOverTime.Sum(a => a.Value1));
                }
                else
                {
                    txtSumOvertime.Text = "0 цаг";
                }

                // One point per year, holding that year's overtime Value1 total.
                List<TimeBalanceDashboardModel> overTimeList = lstOverTime.GroupBy(l => l.Year)
                    .Select(a => new TimeBalanceDashboardModel
                    {
                        Year = a.First().Year,
                        Value1 = a.Sum(c => c.Value1),
                    }).ToList();

                FillChart("Жил", "Илүү цаг", chartOverTimeByYear, overTimeList);

                // Same current and previous-year monthly split, applied to the overtime rows.
                List<TimeBalanceDashboardModel> overTimeDataCurr = FillMonthData(lstOverTime.Where(a => a.Year == DateTime.Now.Year).ToList(), DateTime.Now.Year)
                    .OrderBy(a => a.Month).ToList();

                List<TimeBalanceDashboardModel> overTimeDataMinus1 = FillMonthData(lstOverTime.Where(a => a.Year == DateTime.Now.Year - 1).ToList(), DateTime.Now.Year - 1)
                    .OrderBy(a => a.Month).ToList();

                // FillOverTimeComparableChart plots Value1, unlike the day chart above.
                FillOverTimeComparableChart("Сар", "Илүү цаг", chartOverTimeByMonth, overTimeDataCurr, overTimeDataMinus1);


                // The work-overtime list gets the same two-year monthly treatment for its own
                // chart.
                List<TimeBalanceDashboardModel> overTimeWorkData = FillMonthData(lstWorkOverTime.Where(a => a.Year == DateTime.Now.Year).ToList(), DateTime.Now.Year)
                    .OrderBy(a => a.Month).ToList();

                List<TimeBalanceDashboardModel> overTimeWorkDataMinus1 = FillMonthData(lstWorkOverTime.Where(a => a.Year == DateTime.Now.Year - 1).ToList(), DateTime.Now.Year - 1)
                    .OrderBy(a => a.Month).ToList();

                FillOverTimeComparableChart("Сар", "Илүү цаг", chartWorkOvertime, overTimeWorkData, overTimeWorkDataMinus1);


                // The weekend-overtime list gets the same two-year monthly treatment for its own
                // chart.
                List<TimeBalanceDashboardModel> weekendOverTimeData = FillMonthData(lstWeekendOvertime.Where(a => a.Year == DateTime.Now.Year).ToList(), DateTime.Now.Year)
                    .OrderBy(a => a.Month).ToList();

                List<TimeBalanceDashboardModel> weekendOverTimeDataMinus1 = FillMonthData(lstWeekendOvertime.Where(a => a.Year == DateTime.Now.Year - 1).ToList(), DateTime.Now.Year - 1)
                    .OrderBy(a => a.Month).ToList();

                FillOverTimeComparableChart("Сар", "Илүү цаг", chartWeekendOvertime, weekendOverTimeData, weekendOverTimeDataMinus1);
                // Reached only after every chart has data. From here OnBackPressed checks the
                // render flags, and a later reload leaves the flag true.
                isChartsFilled = true;
                #endregion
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

        #region Methods
        /// <summary>
        /// Adds a zero-valued row, stamped with the given year, for each month 1 to 12 that has no
        /// row. Existing rows are kept as they are, including duplicates for a month or months
        /// outside that range. A null or empty input starts a new list. Example: rows for months 2
        /// and 5 come back with ten rows added after them, unsorted, which is why callers sort by
        /// Month.
        /// </summary>
        private List<TimeBalanceDashboardModel> FillMonthData(List<TimeBalanceDashboardModel> lstData, int Year)
        {
            if (lstData == null || lstData.Count == 0)
                lstData = new List<TimeBalanceDashboardModel>();

            for (int i = 1; i <= 12; i++)
            {
                // FirstOrDefault only tests whether the month is present; a row that is found is
                // left untouched.
                var data = lstData.Where(a => a.Month == i).FirstOrDefault();

                if (data == null)
                {
                    data = new TimeBalanceDashboardModel();
                    data.Year = Year;
                    data.Month = i;
                    data.Value1 = 0;
                    data.Value2 = 0;
                    data.DayCount = 0;
                    lstData.Add(data);
                }
            }

            return lstData;
        }

        /// <summary>
        /// Rebuilds a one-series column chart with new axes on each call. Series.Clear runs first,
        /// so a reload for another employee replaces the old series instead of adding to it. Points
        /// bind by property name, with Year on the X axis and Value1 on the Y axis.
        /// </summary>
        private void FillChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData)
        {
            chart.Title.Enabled = false;
            chart.SetBackgroundColor(Color.Transparent);

            var categoryAxis = new CategoryAxis();
            categoryAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = categoryAxis;

            var numericalAxis = new NumericalAxis();
            numericalAxis.Title.Text = secondaryTitle;
            chart.SecondaryAxis = numericalAxis;

            var series = new ColumnSeries();
            series.ItemsSource = lstData;
            series.XBindingPath = "Year";
            series.YBindingPath = "Value1";
            // Value labels sit on each column. The series Label becomes the legend text docked on
            // the right.
            series.DataMarker.ShowLabel = true;
            series.Label = secondaryTitle;
            series.EnableAnimation = true;
            series.TooltipEnabled = true;

            chart.Series.Clear();
            chart.Series.Add(series);
            chart.Legend.DockPosition = ChartDock.Right;
            chart.Legend.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Adds two column series bound Month to DayCount, with the previous year added before the
        /// current one. Only the current-year series gets an explicit color; the other keeps the
        /// chart's default.
        /// </summary>
        private void FillComparableChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData1, List<TimeBalanceDashboardModel> lstData2)
        {
            chart.Title.Enabled = false;
            chart.SetBackgroundColor(Color.Transparent);

            var categoryAxis = new CategoryAxis();
            categoryAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = categoryAxis;

            var numericalAxis = new NumericalAxis();
            numericalAxis.Title.Text = secondaryTitle;
            chart.SecondaryAxis = numericalAxis;

            var seriesCurr = new ColumnSeries();
            seriesCurr.ItemsSource = lstData1;
            seriesCurr.XBindingPath = "Month";
            seriesCurr.YBindingPath = "DayCount";
            seriesCurr.Color = Color.ParseColor("#00AFEF");
            seriesCurr.DataMarker.ShowLabel = true;
            // The legend year comes from DateTime.Now at call time, the same source
            // LoadDashboardData used to split the rows.
            seriesCurr.Label = DateTime.Now.Year.ToString();
            seriesCurr.EnableAnimation = true;
            seriesCurr.TooltipEnabled = true;

            var seriesMinus1 = new ColumnSeries();
            seriesMinus1.ItemsSource = lstData2;
            seriesMinus1.XBindingPath = "Month";
            seriesMinus1.YBindingPath = "DayCount";
            seriesMinus1.DataMarker.ShowLabel = true;
            // The previous year is the current year minus one, matching the second list passed in.
            seriesMinus1.Label = (DateTime.Now.Year - 1).ToString();
            seriesMinus1.EnableAnimation = true;
            seriesMinus1.TooltipEnabled = true;

            chart.Series.Clear();
            chart.Series.Add(seriesMinus1);
            chart.Series.Add(seriesCurr);
            chart.Legend.DockPosition = ChartDock.Right;
            chart.Legend.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same layout as FillComparableChart, but it plots Value1. The value axis shows thousands
        /// separators and no decimals, so 1234 appears as 1,234.
        /// </summary>
        private void FillOverTimeComparableChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData1, List<TimeBalanceDashboardModel> lstData2)
        {
            chart.Title.Enabled = false;
            chart.SetBackgroundColor(Color.Transparent);

            var categoryAxis = new CategoryAxis();
            categoryAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = categoryAxis;

            var numericalAxis = new NumericalAxis();
            numericalAxis.Title.Text = secondaryTitle;
            numericalAxis.LabelStyle.LabelFormat = "#,##0";
            chart.SecondaryAxis = numericalAxis;

            var seriesCurr = new ColumnSeries();
            seriesCurr.ItemsSource = lstData1;
            seriesCurr.XBindingPath = "Month";
            seriesCurr.YBindingPath = "Value1";
            seriesCurr.Color = Color.ParseColor("#00AFEF");
            seriesCurr.DataMarker.ShowLabel = true;
            seriesCurr.Label = DateTime.Now.Year.ToString();
            seriesCurr.EnableAnimation = true;
            seriesCurr.TooltipEnabled = true;

            var seriesMinus1 = new ColumnSeries();
            seriesMinus1.ItemsSource = lstData2;
            seriesMinus1.XBindingPath = "Month";
            seriesMinus1.YBindingPath = "Value1";
            seriesMinus1.DataMarker.ShowLabel = true;
            seriesMinus1.Label = (DateTime.Now.Year - 1).ToString();
            seriesMinus1.EnableAnimation = true;
            seriesMinus1.TooltipEnabled = true;

            // Clearing first keeps each reload to exactly these two series, previous year first.
            chart.Series.Clear();
            chart.Series.Add(seriesMinus1);
            chart.Series.Add(seriesCurr);
            chart.Legend.DockPosition = ChartDock.Right;
            chart.Legend.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Each Filled event reloads the whole dashboard for the current EmployeePkId without
        /// awaiting LoadDashboardData.
        /// </summary>
        private void CdeEmployee_Filled(object sender, EventArgs e)
        {
            LoadDashboardData();
        }

        #endregion
    }
}
