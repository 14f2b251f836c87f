/*
 * An Android screen that shows KPI figures for one employee, picked through a lookup control.
 * InitControls binds the views and chart render handlers, then LoadDirectorData finds the
 * departments the current user directs and builds the lookup's filter from them. It then fills the
 * lookup with the user's own record. Each Filled event runs LoadDashboardData, which fetches KPI
 * rows, fills the summary texts and draws a per-year chart and a month-by-month chart comparing
 * this year with last year. Two rendered flags, set by chart events or forced on error and empty
 * paths, decide whether the back button is honoured.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.Fragment.App;
using Com.Syncfusion.Charts;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using Exception = System.Exception;

#endregion

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "KPI хяналт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class KPIDashboardActivity : BaseAppCompatActivity
    {
        #region "Variables"

        SfChart chartKPIByYear, chartKPIByMonth;
        SmartTextView txtSumKPI, txtKPIPreviousYear, txtKPIThisYear, txtKPIRatio, txtAllKPI;
        ScrollView svKPI;
        SmartImageView imgNullKPI;
        CardView llFilter;
        CodeEdit cdeEmployee;

        /// <summary>
        /// Becomes true on the year chart's second SeriesRendered event, or is forced true whenever
        /// no chart data will be drawn; OnBackPressed needs it and its month counterpart both true.
        /// </summary>
        bool isYearChartRendered = false;
        /// <summary>
        /// Goes from 0 to 1 on the first year-chart render and is never reset, so only that first
        /// event is ignored.
        /// </summary>
        int loadYearCount;

        bool isMonthChartRendered = false;
        int loadMonthCount;

        #endregion

        #region "Constructors"

        public KPIDashboardActivity() => LayoutName = "kpi_dashboard";

        #endregion

        #region "Properties"

        long EmployeePkId
        {
            // A lookup with no selected id yields null, which is reported as 0; LoadDashboardData
            // treats 0 as no employee chosen.
            get => cdeEmployee.GetPkId() ?? 0;
            set => cdeEmployee.PkId = value;
        }

        #endregion

        #region "Methods"

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                svKPI = ResourcesUtils.FindViewById<ScrollView>(this, "svKPI");
                imgNullKPI = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNullKPI");

                txtSumKPI = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSumKPI");
                txtKPIPreviousYear = ResourcesUtils.FindViewById<SmartTextView>(this, "txtKPIPreviousYear");
                txtKPIThisYear = ResourcesUtils.FindViewById<SmartTextView>(this, "txtKPIThisYear");
                txtKPIRatio = ResourcesUtils.FindViewById<SmartTextView>(this, "txtKPIRatio");
                txtAllKPI = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAllKPI");


                chartKPIByYear = ResourcesUtils.FindViewById<SfChart>(this, "chartKPIByYear");
                chartKPIByMonth = ResourcesUtils.FindViewById<SfChart>(this, "chartKPIByMonth");

                cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
                llFilter = ResourcesUtils.FindViewById<CardView>(this, "llFilter");

                // Handlers are attached before any data is loaded, so the charts' first render is
                // the one the counters skip.
                chartKPIByMonth.SeriesRendered += ChartKPIByMonth_SeriesRendered;
                chartKPIByYear.SeriesRendered += ChartKPIByYear_SeriesRendered;

                Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

                cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
                // Filled is subscribed before LoadDirectorData calls FillByPkId, so a Filled event
                // raised by that first fill reaches CdeEmployee_Filled and loads the dashboard.
                cdeEmployee.Filled += CdeEmployee_Filled;
                LoadDirectorData();

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void ChartKPIByYear_SeriesRendered(object sender, EventArgs e)
        {
            // The first render only bumps the counter. Every later render sets the flag, including
            // re-renders after another employee is chosen.
            if (loadYearCount == 0)
            {
                loadYearCount ++;

                return;
            }

            isYearChartRendered = true;
        }

        private void ChartKPIByMonth_SeriesRendered(object sender, EventArgs e)
        {
            if (loadMonthCount == 0)
            {
                loadMonthCount++;

                return;
            }

            isMonthChartRendered = true;
        }

        public override void OnBackPressed()
        {
            // Back presses are swallowed until both charts have reported a counted render. Every
            // error, empty-data and no-employee path sets both flags, so those paths do not leave
            // the user stuck.
            if (!isYearChartRendered || !isMonthChartRendered)
                return;

            base.OnBackPressed();
        }

        async void LoadDirectorData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                var directorDepartments = new List<Department>();
                var employee = new Employee();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorDepartments = await businessLogic.GetDirectorDepartments();
                    // The record is read with an as cast. If the result is not an Employee, the
                    // later employee.PkId access throws and ends up in the catch below.
                    employee = (await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId)) as Employee;
                }

                string directorDepartmentListStr = string.Empty;

                // Joins the department ids into a quoted, comma-separated list. For example, ids 5
                // and 7 give "'5', '7'", which is later placed inside an SQL IN clause.
                if(directorDepartments != null && directorDepartments.Count > 0)
                {
                    foreach (var department in directorDepartments)
                    {
                        if (!string.IsNullOrEmpty(directorDepartmentListStr))
                        {
                            directorDepartmentListStr = string.Format("{0}, '{1}'", directorDepartmentListStr, department.PkId);
                        }         
                        else
                        {
                            directorDepartmentListStr = string.Format("'{0}'", department.PkId.ToString());
                        }     
                    }

                    // The employee filter card is shown only to users who direct at least one
                    // department.
                    llFilter.Visibility = ViewStates.Visible;
                }

                string criteria = string.Empty;

                // With no directed departments, the lookup is restricted to the user's own record.
                if (string.IsNullOrEmpty(directorDepartmentListStr))
                {
                    criteria = string.Format("PkId ={0}", employee.PkId);
                }
                else if (!directorDepartmentListStr.Contains(employee.DepartmentPkId.ToString()))
                {
                    // AND binds tighter than OR, so this reads as active employees in the directed
                    // departments, plus the user's own record, which lies outside them.
                    criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + directorDepartmentListStr + ") OR PkId = " + employee.PkId.ToString();
                }
                else
                {
                    criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + directorDepartmentListStr + ")";
                }

                cdeEmployee.SolmeVik.Criteria = criteria;
                // The user's own record is the initial selection.
                cdeEmployee.FillByPkId(employee.PkId);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
                // Forcing both flags true lets the back button work even though no chart will
                // render.
                isYearChartRendered = isMonthChartRendered = true;
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        async void LoadDashboardData()
        {
            // Without a selected employee, nothing is queried; a warning is shown and both flags
            // are set.
            if (EmployeePkId == 0)
            {
                UserInterfaceUtils.ShowWarning(this, "Ажилтан сонгогдоогүй байна", "Анхааруулга");
                isYearChartRendered = isMonthChartRendered = true;
                return;
            }

            try
            {
                UserInterfaceUtils.ShowLoading(this);

                var queryResult = new List<TimeBalanceDashboardModel>();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                    queryResult = await businessLogic.GetEmployeeKPIData(EmployeePkId);

                if (queryResult != null && queryResult.Count > 0)
                {
                    svKPI.Visibility = ViewStates.Visible;
                    imgNullKPI.Visibility = ViewStates.Gone;

                    txtAllKPI.Text = string.Format("{0:N0}", queryResult.Sum(a => a.Value1));
                    // Sum and Count are both integers, so the average truncates. Values 80 and 85
                    // sum to 165, and 165/2 shows 82.
                    txtSumKPI.Text = string.Format("{0:N0}", (queryResult.Sum(a => a.Value1)/ queryResult.Count));

                    // The previous and current years come from the device clock, not from the
                    // data.
                    var prevYearData = queryResult.Where(a => a.Year == DateTime.Now.Year - 1).ToList();
                    int prevYearAvg = 0;

                    if (prevYearData != null && prevYearData.Count > 0)
                    {
                        prevYearAvg = (prevYearData.Sum(a => a.Value1) / prevYearData.Count);
                        txtKPIPreviousYear.Text = string.Format("{0:N0}", prevYearAvg);
                    }
                    else
                        txtKPIPreviousYear.Text = "0";

                    var thisYearData = queryResult.Where(a => a.Year == DateTime.Now.Year).ToList();
                    if (thisYearData != null && thisYearData.Count > 0)
                    {
                        var thisYearAvg = (thisYearData.Sum(a => a.Value1) / thisYearData.Count); 
                        txtKPIThisYear.Text = string.Format("{0:N0}",thisYearAvg);

                        // The ratio needs rows in both years and a non-zero previous average,
                        // which keeps the division below from dividing by zero.
                        if (prevYearData != null && prevYearData.Count > 0 && prevYearAvg != 0)
                        {
                            txtKPIRatio.Visibility = ViewStates.Visible;
                            // This is integer arithmetic. With a current average of 90 and a
                            // previous average of 80, 9000/80 is 112, so +12 % is shown.
                            var percent = (thisYearAvg * 100 / prevYearAvg) - 100;

                            txtKPIRatio.Text = string.Format("(Өмнөх оноос: {0:N0} %)", percent);

                            // A percent of exactly 0 leaves the text colour as it already was.
                            if (percent>0)
                            txtKPIRatio.SetTextColor(Color.Green);
                            else if (percent<0)
                            txtKPIRatio.SetTextColor(Color.Red);
                        }           
                    }

                    // Gives one point per year: that year's truncated average Value1, ordered by
                    // ascending year.
                    var chartDataYear = queryResult.GroupBy(l => l.Year).Select(a => new TimeBalanceDashboardModel
                    {
                        Year = a.First().Year,
                        Value1 = a.Sum(c => c.Value1)/a.Count(),
                    }).OrderBy(x => x.Year).ToList();

                    if(chartDataYear != null && chartDataYear.Count>0)
                    FillChart("Жил", "KPI", chartKPIByYear, chartDataYear);
    
                    // This year's rows are padded to all twelve months with zero rows and then
                    // sorted by month, so the category axis shows every month in order.
                    var chartDataAfterUplading = queryResult.Where(a => a.Year == DateTime.Now.Year).ToList();
                    var chartGroupInformationAfterUplading = FillMonthData(chartDataAfterUplading.ToList(), DateTime.Now.Year);
                    var chartDataAfterUpladingSort = chartGroupInformationAfterUplading.ToList().OrderBy(a => a.Month).ToList();

                    var chartDataBeforeUplading = queryResult.Where(a => a.Year == DateTime.Now.Year - 1).ToList();
                    var chartGroupInformationBeforeUplading = FillMonthData(chartDataBeforeUplading.ToList(), DateTime.Now.Year - 1);
                    var chartDataBeforeUpladingSort = chartGroupInformationBeforeUplading.ToList().OrderBy(a => a.Month).ToList();

                    // The current-year list goes in the first list slot and last year's in the
                    // second; FillComparableChart labels them by that order.
                    FillComparableChart("Сар", "KPI", chartKPIByMonth,chartDataAfterUpladingSort , chartDataBeforeUpladingSort);
                }
                else
                {
                    svKPI.Visibility = ViewStates.Gone;
                    imgNullKPI.Visibility = ViewStates.Visible;
                    isYearChartRendered = isMonthChartRendered = true;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
                isYearChartRendered = isMonthChartRendered = true;
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Adds a zero-valued row for each month from 1 to 12 that has no row yet and returns the
        /// same list object, or a new one if it was null or empty. Existing rows, including several
        /// for one month, are kept as they are. New rows are appended at the end, so callers sort
        /// afterwards.
        /// </summary>
        List<TimeBalanceDashboardModel> FillMonthData(List<TimeBalanceDashboardModel> lstData, int Year)
        {
            if (lstData == null || lstData.Count == 0)
                lstData = new List<TimeBalanceDashboardModel>();

            for (int i = 1; i <= 12; i++)
            {
                var item = lstData.Where(a => a.Month == i).FirstOrDefault();

                if (item == null)
                {
                    item = new TimeBalanceDashboardModel();
                    item.Year = Year;
                    item.Month = i;
                    item.Value1 = 0;
                    item.Value2 = 0;
                    item.DayCount = 0;

                    lstData.Add(item);
                }
            }

            return lstData;
        }
        /// <summary>
        /// Replaces the chart's axes and series with one column series. Each item's Year is bound
        /// to the X axis and its Value1 to the Y axis by property name.
        /// </summary>
        void FillChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData)
        {
            chart.Title.Enabled = false;
            chart.SetBackgroundColor(Color.Transparent);

            var primaryAxis = new CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = primaryAxis;

            var secondaryAxis = new NumericalAxis();
            secondaryAxis.Title.Text = secondaryTitle;
            chart.SecondaryAxis = secondaryAxis;

            ColumnSeries series = new ColumnSeries();
            series.ItemsSource = lstData;
            series.XBindingPath = "Year";
            series.YBindingPath = "Value1";
            series.DataMarker.ShowLabel = true;
            series.Label = secondaryTitle;

            series.EnableAnimation = true;
            series.TooltipEnabled = true;

            // Clearing first keeps a reload for another employee from stacking a second series on
            // the chart.
            chart.Series.Clear();
            chart.Series.Add(series);

            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
        }
        /// <summary>
        /// Builds two column series over months: lstData1 is labelled with the current year and
        /// drawn in a fixed blue, and lstData2 is labelled with the previous year. Both lists
        /// should hold the same twelve months for the categories to line up.
        /// </summary>
        void FillComparableChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData1, List<TimeBalanceDashboardModel> lstData2)
        {
            chart.Title.Enabled = false;
            chart.SetBackgroundColor(Color.Transparent);

            var primaryAxis = new CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = primaryAxis;

            var secondaryAxis = new NumericalAxis();
            secondaryAxis.Title.Text = secondaryTitle;
            chart.SecondaryAxis = secondaryAxis;

            ColumnSeries series1 = new ColumnSeries();
            series1.ItemsSource = lstData1;
            series1.XBindingPath = "Month";
            series1.YBindingPath = "Value1";
            series1.DataMarker.ShowLabel = true;
            series1.Label = DateTime.Now.Year.ToString();
            series1.EnableAnimation = true;
            series1.TooltipEnabled = true;
            series1.Color = Color.ParseColor("#00AFEF");

            ColumnSeries series2 = new ColumnSeries();
            series2.ItemsSource = lstData2;
            series2.XBindingPath = "Month";
            series2.YBindingPath = "Value1";
            series2.DataMarker.ShowLabel = true;
            series2.Label = (DateTime.Now.Year - 1).ToString();
            series2.EnableAnimation = true;
            series2.TooltipEnabled = true;

            chart.Series.Clear();
            // The previous year's series is added before the current year's.
            chart.Series.Add(series2);
            chart.Series.Add(series1);

            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
        }

        void CdeEmployee_Filled(object sender, EventArgs e)
        {
            // Every fill of the lookup, whether from code or from the user picking an employee,
            // reloads the whole dashboard.
            LoadDashboardData();
        }

        #endregion
    }
}
