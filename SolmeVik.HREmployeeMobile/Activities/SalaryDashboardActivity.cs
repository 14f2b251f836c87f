/*
 * Shows salary charts and totals for an employee chosen in a picker. InitControls finds the views,
 * hooks each chart's render event and the picker's Filled event, then calls LoadDirectorData. That
 * method limits which employees the picker can offer and preselects the current user. When the
 * picker fills, LoadDashboardData fetches five salary lists, writes totals, and draws a per-year
 * chart and a current-versus-previous-year monthly chart for several salary kinds. The render
 * counters and flags set by the chart handlers are read by OnBackPressed to hold back navigation
 * while drawn charts are still rendering.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.CardView.Widget;
using Com.Syncfusion.Charts;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Цалингийн хяналт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SalaryDashboardActivity : BaseAppCompatActivity
    {
        #region Attributes
        /// <summary>
        /// Eight column charts: year charts hold one bar per payroll year, and month charts compare
        /// the current year with the previous one.
        /// </summary>
        private SfChart chartOffcialByYear;
        private SfChart chartMonthlyByYear;
        private SfChart chartRewardByYear;
        private SfChart chartOfficialByMonth;
        private SfChart chartMonthlyByMonth;
        private SfChart chartExtraSalaryByYear;
        private SfChart chartRewardByMonth;
        private SfChart chartExtraSalaryByMonth;

        /// <summary>
        /// Total labels, each formatted with two decimals; txtSumAverage shows the monthly salary
        /// total divided by the number of monthly records.
        /// </summary>
        private SmartTextView txtSumMonthly;
        private SmartTextView txtSumReward;
        private SmartTextView txtSumAverage;
        private SmartTextView txtSumExtraTimeSalary;
        private SmartTextView txtSumExtraSalary;


        /// <summary>
        /// Exactly one of these two is visible after a dashboard load: the scroll view when any
        /// salary list has rows, the image when all five are empty.
        /// </summary>
        private ScrollView svSalary;
        private SmartImageView imgNullSalary;

        /// <summary>
        /// Employee picker whose selected id drives the dashboard; its Filled event is what starts
        /// LoadDashboardData.
        /// </summary>
        private CodeEdit cdeEmployee;
        /// <summary>
        /// Filter card, made visible only when the current user directs at least one department.
        /// </summary>
        private CardView llFilter;

        /// <summary>
        /// Set to true by each chart's second and later SeriesRendered event; OnBackPressed needs
        /// all eight to be true once charts are filled.
        /// </summary>
        private bool isOfficialYearRendered;
        private bool isMonthlyRendered;
        private bool isRewardYearRendered;
        private bool isOfficialMonthRendered;
        private bool isMonthlyMonthRendered;
        private bool isExtraYearRendered;
        private bool isRewardMonthRendered;
        private bool isExtraMonthRendered;

        /// <summary>
        /// Per-chart counts of SeriesRendered events; each goes from 0 to 1 on the first event and
        /// is not changed afterwards.
        /// </summary>
        private int officialYearCount;
        private int monthlyYearCount;
        private int rewardYearCount;
        private int officialMonthCount;
        private int monthlyMonthCount;
        private int extraYearCount;
        private int rewardMonthCount;
        private int extraMonthCount;
        /// <summary>
        /// True after a load that found salary rows; only then does OnBackPressed wait for
        /// rendering.
        /// </summary>
        private bool isChartsFilled;
        #endregion
        #region Properties
        public SalaryDashboardActivity()
        {
            LayoutName = "salary_dashboard";
        }
        /// <summary>
        /// Returns 0 when the picker has no id, and LoadDashboardData treats 0 as "no employee
        /// selected".
        /// </summary>
        private long EmployeePkId
        {
            get { return this.cdeEmployee.GetPkId() ?? 0; }
            set { this.cdeEmployee.PkId = value; }
        }
        #endregion
        #region Methods
        public override void InitControls()
        {
            try
            {
                // The base setup runs first, before any view lookups or event hooks.
                base.InitControls();
                svSalary = ResourcesUtils.FindViewById<ScrollView>(this, "svSalary");
                imgNullSalary = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNullSalary");
                txtSumMonthly = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSumMonthly");
                txtSumReward = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSumReward");
                txtSumAverage = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSumAverage");
                txtSumExtraTimeSalary = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSumExtraTimeSalary");
                txtSumExtraSalary = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSumExtraSalary");
                chartOffcialByYear = ResourcesUtils.FindViewById<SfChart>(this, "chartOffcialByYear");
                chartMonthlyByYear = ResourcesUtils.FindViewById<SfChart>(this, "chartMonthlyByYear");
                chartRewardByYear = ResourcesUtils.FindViewById<SfChart>(this, "chartRewardByYear");
                chartOfficialByMonth = ResourcesUtils.FindViewById<SfChart>(this, "chartOfficialByMonth");
                chartMonthlyByMonth = ResourcesUtils.FindViewById<SfChart>(this, "chartMonthlyByMonth");
                chartExtraSalaryByYear = ResourcesUtils.FindViewById<SfChart>(this, "chartExtraSalaryByYear");
                chartRewardByMonth = ResourcesUtils.FindViewById<SfChart>(this, "chartRewardByMonth");
                chartExtraSalaryByMonth = ResourcesUtils.FindViewById<SfChart>(this, "chartExtraSalaryByMonth");
                cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
                llFilter = ResourcesUtils.FindViewById<CardView>(this, "llFilter");
                // Every chart's SeriesRendered is hooked before data are loaded, so the counters
                // see the first render event.
                chartExtraSalaryByMonth.SeriesRendered += ChartExtraSalaryByMonth_SeriesRendered; ;
                chartExtraSalaryByYear.SeriesRendered += ChartExtraSalaryByYear_SeriesRendered;
                chartMonthlyByMonth.SeriesRendered += ChartMonthlyByMonth_SeriesRendered;
                chartMonthlyByYear.SeriesRendered += ChartMonthlyByYear_SeriesRendered;
                chartOffcialByYear.SeriesRendered += ChartOffcialByYear_SeriesRendered;
                chartOfficialByMonth.SeriesRendered += ChartOfficialByMonth_SeriesRendered;
                chartRewardByMonth.SeriesRendered += ChartRewardByMonth_SeriesRendered;
                chartRewardByYear.SeriesRendered += ChartRewardByYear_SeriesRendered;

                // Keeps the on-screen keyboard hidden when the screen opens, even though the
                // picker is an input control.
                this.Window.SetSoftInputMode(SoftInput.StateHidden);

                // The picker's lookup id and, later, its Criteria must be set before FillByPkId is
                // called in LoadDirectorData.
                cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
                // Subscribed before LoadDirectorData runs, so a Filled raised after FillByPkId
                // reaches LoadDashboardData.
                cdeEmployee.Filled += CdeEmployee_Filled;

                // Runs without being awaited; its own try/finally handles errors and the loading
                // indicator.
                LoadDirectorData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// The first SeriesRendered event for this chart is only counted, and the second marks it
        /// rendered. Example: with rewardYearCount 0, the first event sets it to 1 and returns, and
        /// the next event sets isRewardYearRendered. The other seven handlers follow the same
        /// pattern for their own chart.
        /// </summary>
        private void ChartRewardByYear_SeriesRendered(object sender, EventArgs e)
        {
            if (rewardYearCount == 0)
            { rewardYearCount++; return; }
            isRewardYearRendered = true;
        }

        private void ChartRewardByMonth_SeriesRendered(object sender, EventArgs e)
        {
            if (rewardMonthCount == 0)
            { rewardMonthCount++; return; }
            isRewardMonthRendered = true;
        }

        private void ChartOfficialByMonth_SeriesRendered(object sender, EventArgs e)
        {
            if (officialMonthCount == 0)
            { officialMonthCount++; return; }
            isOfficialMonthRendered = true;
        }

        private void ChartOffcialByYear_SeriesRendered(object sender, EventArgs e)
        {
            if (officialYearCount == 0)
            { officialYearCount++;return; }
            isOfficialYearRendered = true;
        }

        private void ChartMonthlyByYear_SeriesRendered(object sender, EventArgs e)
        {
            if (monthlyYearCount == 0)
            { monthlyYearCount++;return; }
            isMonthlyRendered = true;
        }

        private void ChartMonthlyByMonth_SeriesRendered(object sender, EventArgs e)
        {
            if (monthlyMonthCount == 0)
            { monthlyMonthCount++; return; }
            isMonthlyMonthRendered = true;
        }

        private void ChartExtraSalaryByYear_SeriesRendered(object sender, EventArgs e)
        {

            if (extraYearCount == 0)
            { extraYearCount++; return; }
            isExtraYearRendered = true;
        }

        private void ChartExtraSalaryByMonth_SeriesRendered(object sender, EventArgs e)
        {
            if (extraMonthCount == 0)
            { extraMonthCount++; return; }
            isExtraMonthRendered = true;
        }

        /// <summary>
        /// Back is ignored only when a load drew charts and at least one of the eight charts has
        /// not had its second render event yet. When no data were found, isChartsFilled is false
        /// and back always works.
        /// </summary>
        public override void OnBackPressed()
        {
            if (isChartsFilled && (!isExtraMonthRendered || !isExtraYearRendered || !isMonthlyMonthRendered || !isMonthlyRendered || !isOfficialMonthRendered || !isOfficialYearRendered || !isRewardMonthRendered || !isRewardYearRendered))
            { return; }
            base.OnBackPressed();
        }
        /// <summary>
        /// Fetches the departments the current user directs and the user's own Employee record,
        /// then builds the picker's Criteria from them. Finally it fills the picker with the user's
        /// own id, which can trigger the dashboard load through Filled.
        /// </summary>
        private async void LoadDirectorData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                var directorDepartments = new List<Department>();
                var login = new Employee();
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorDepartments = await businessLogic.GetDirectorDepartments();
                    // The result is cast with "as", so a record of another type leaves login null,
                    // and the later PkId reads fall into the catch below.
                    login = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId) as Employee;
                }
                // Builds a comma-separated list of quoted department ids. Example: PkIds 5 and 8
                // give "'5', '8'".
                var deps = string.Empty;
                if (directorDepartments != null && directorDepartments.Count > 0)
                {
                    foreach (var item in directorDepartments)
                    {
                        if (!string.IsNullOrEmpty(deps))
                        {
                            deps = string.Format("{0}, '{1}'", deps, item.PkId);
                        }
                        else
                        {
                            deps = string.Format("'{0}'", item.PkId.ToString());
                        }
                    }
                    llFilter.Visibility = ViewStates.Visible;
                }
                var criteria = string.Empty;
                // No directed departments means the picker can offer only the user's own record.
                if (string.IsNullOrEmpty(deps))
                {
                    criteria = string.Format("PkId ={0}", login.PkId);
                }
                else if (!deps.Contains(string.Format("'{0}'", login.DepartmentPkId)))
                {
                    // AND binds before OR, so the user's own record is included whatever its
                    // state, while department members in the 'Reclusion' state are excluded.
                    criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + deps + ") OR PkId = " + login.PkId.ToString();
                }
                else
                {
                    // The user's department is already in the list, so no separate PkId clause is
                    // needed.
                    criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + deps + ")";
                }

                cdeEmployee.SolmeVik.Criteria = criteria;
                // Preselects the current user in the picker, whatever departments they direct.
                cdeEmployee.FillByPkId(login.PkId);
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
        /// Loads salary data for the picked employee and either draws all charts and totals or
        /// shows the empty-data image. Four of the five lists get totals. Three kinds also get a
        /// year chart and a two-year month chart: monthly, official and extra salary. Reward data
        /// feeds a year chart and the reward month chart. Extra-time data feed only a total label.
        /// </summary>
        private async void LoadDashboardData()
        {
            if (EmployeePkId == 0)
            {
                UserInterfaceUtils.ShowWarning(this, "Ажилтан сонгогдоогүй байна", "Анхааруулга", null);
                return;
            }
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                var response = new Dictionary<string, object>();
                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    response = await businessLogic.GetEmployeeSalaryDataHM(EmployeePkId);
                }
                // A missing key makes the dictionary indexer throw, which is caught below. A value
                // that is not a List<SalaryDashboardModel> becomes an empty list through "as" and
                // "??".
                var msalarys = response["MonthlySalary"] as List<SalaryDashboardModel> ?? new List<SalaryDashboardModel>();
                var rewards = response["RewardSalary"] as List<SalaryDashboardModel> ?? new List<SalaryDashboardModel>();
                var offciaSalary = response["OfficialSalary"] as List<SalaryDashboardModel> ?? new List<SalaryDashboardModel>();
                var extraTime = response["ExtraTimeSalary"] as List<SalaryDashboardModel> ?? new List<SalaryDashboardModel>();
                var extraSal = response["ExtraSalary"] as List<SalaryDashboardModel> ?? new List<SalaryDashboardModel>();
                // Any non-empty list is enough to show the dashboard; charts for empty kinds then
                // get an empty year series and zero-filled month series.
                if (msalarys.Count > 0 || rewards.Count > 0 || offciaSalary.Count > 0 || extraTime.Count > 0 || extraSal.Count > 0) 
                {
                    isChartsFilled = true;
                    svSalary.Visibility = ViewStates.Visible;
                    imgNullSalary.Visibility = ViewStates.Gone;
                    if (msalarys != null && msalarys.Count > 0)
                    {
                        txtSumMonthly.Text = string.Format("{0:N2}", msalarys.Sum(a => a.Value));
                        // Average per monthly record. Example: values 100, 200 and 300 give a
                        // total of 600 and an average of 600 / 3 = 200.
                        txtSumAverage.Text = string.Format("{0:N2}", msalarys.Sum(a => a.Value) / msalarys.Count);
                    }
                    else
                    {
                        txtSumMonthly.Text = "0.00";
                        txtSumAverage.Text = "0.00";
                    }
                    // Collapses rows into one row per payroll year holding that year's sum.
                    // Example: 2023 rows of 100 and 200 plus a 2024 row of 50 give 2023 = 300 and
                    // 2024 = 50, in first-appearance order.
                    var listm = msalarys.GroupBy(l => l.PayrollYear).Select(a => new SalaryDashboardModel() { PayrollYear = a.First().PayrollYear, Value = a.Sum(c => c.Value) }).ToList();
                    FillChart("Жил", "Олговол зохих цалин", chartMonthlyByYear, listm);
                    // Filters to the current year, pads missing months with zero rows, and sorts
                    // by month, so the series always covers months 1 through 12.
                    var listmt = FillMonthData(msalarys.Where(a => a.PayrollYear == DateTime.Now.Year).ToList(), DateTime.Now.Year).OrderBy(a => a.PayrollMonth).ToList();
                    // The previous year's series is built the same way, so both series share the
                    // same twelve month categories.
                    var listms = FillMonthData(msalarys.Where(a => a.PayrollYear == DateTime.Now.Year - 1).ToList(), DateTime.Now.Year - 1).OrderBy(a => a.PayrollMonth).ToList();
                    FillComparableChart("Сар", "Олговол зохих цалин", chartMonthlyByMonth, listmt, listms);

                    txtSumReward.Text = string.Format("{0:N2}", rewards.Sum(a => a.Value));
                    var listr = rewards.GroupBy(l => l.PayrollYear).Select(a => new SalaryDashboardModel() { PayrollYear = a.First().PayrollYear, Value = a.Sum(c => c.Value) }).ToList();
                    FillChart("Жил", "Шагнал, урамшуулал", chartRewardByYear, listr);

                    var listo = offciaSalary.GroupBy(l => l.PayrollYear).Select(a => new SalaryDashboardModel() { PayrollYear = a.First().PayrollYear, Value = a.Sum(c => c.Value) }).ToList();
                    FillChart("Жил", "Үндсэн цалин", chartOffcialByYear, listo);
                    var listot = FillMonthData(offciaSalary.Where(a => a.PayrollYear == DateTime.Now.Year).ToList(), DateTime.Now.Year).OrderBy(a => a.PayrollMonth).ToList();
                    var listos = FillMonthData(offciaSalary.Where(a => a.PayrollYear == DateTime.Now.Year - 1).ToList(), DateTime.Now.Year - 1).OrderBy(a => a.PayrollMonth).ToList();
                    FillComparableChart("Сар", "Үндсэн цалин", chartOfficialByMonth, listot, listos);

                    if (extraTime != null && extraTime.Count > 0)
                    {
                        txtSumExtraTimeSalary.Text = string.Format("{0:N2}", extraTime.Sum(a => a.Value));
                    }
                    else
                    {
                        txtSumExtraTimeSalary.Text = "0.00";
                    }
                    if (extraSal != null && extraSal.Count > 0)
                    {
                        txtSumExtraSalary.Text = string.Format("{0:N2}", extraSal.Sum(a => a.Value));
                    }
                    else
                    {
                        txtSumExtraSalary.Text = "0.00";
                    }
                    var listes = extraSal.GroupBy(l => l.PayrollYear).Select(a => new SalaryDashboardModel() { PayrollYear = a.First().PayrollYear, Value = a.Sum(c => c.Value) }).ToList();
                    FillChart("Жил", "Нийт нэмэгдэл", chartExtraSalaryByYear, listes);

                    // Reward rows, not extra-salary rows, feed the reward month chart.
                    var listemt = FillMonthData(rewards.Where(a => a.PayrollYear == DateTime.Now.Year).ToList(), DateTime.Now.Year).OrderBy(a => a.PayrollMonth).ToList();
                    var listems = FillMonthData(rewards.Where(a => a.PayrollYear == DateTime.Now.Year - 1).ToList(), DateTime.Now.Year - 1).OrderBy(a => a.PayrollMonth).ToList();
                    FillComparableChart("Сар", "Шагнал, урамшуулал", chartRewardByMonth, listemt, listems);

                    // The extra-salary month chart uses extraSal for the current and previous
                    // years.
                    var listmxt = FillMonthData(extraSal.Where(a => a.PayrollYear == DateTime.Now.Year).ToList(), DateTime.Now.Year).OrderBy(a => a.PayrollMonth).ToList();
                    var listmxs = FillMonthData(extraSal.Where(a => a.PayrollYear == DateTime.Now.Year - 1).ToList(), DateTime.Now.Year - 1).OrderBy(a => a.PayrollMonth).ToList();
                    FillComparableChart("Сар", "Нийт нэмэгдэл", chartExtraSalaryByMonth, listmxt, listmxs);
                }
                else
                {
                    // Reset so OnBackPressed no longer waits on chart rendering after an employee
                    // with no data is picked.
                    isChartsFilled = false;
                    svSalary.Visibility = ViewStates.Gone;
                    imgNullSalary.Visibility = ViewStates.Visible;
                }

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // The loading indicator is closed on success, on error and on the
                // early-return-free paths; the earlier warning return happens before it is shown.
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Pads a month list to include every month 1 through 12, adding a zero-valued row stamped
        /// with Year for each missing month. It adds to the list passed in rather than copying it.
        /// Example: rows for months 3 and 7 gain ten zero rows, giving twelve. Months that already
        /// have several rows keep all of them. Callers sort the result by month.
        /// </summary>
        private List<SalaryDashboardModel> FillMonthData(List<SalaryDashboardModel> lstData, int Year)
        {
            // A null or empty input becomes a new list, which yields twelve zero rows.
            if (lstData == null || lstData.Count == 0)
            {
                lstData = new List<SalaryDashboardModel>();
            }
            for (int i = 1; i <= 12; i++)
            {
                var d = lstData.Where(a => a.PayrollMonth == i).FirstOrDefault();
                if (d == null)
                {
                    d = new SalaryDashboardModel();
                    d.PayrollYear = Year;
                    d.PayrollMonth = i;
                    d.Value = 0;
                    lstData.Add(d);
                }
            }
            return lstData;
        }

        /// <summary>
        /// Draws a single column series with payroll years as categories and values on a numeric
        /// axis, with value labels, a tooltip and a bottom legend named after the series.
        /// </summary>
        private void FillChart(string primaryTitle, string secondaryTitle, SfChart chart, List<SalaryDashboardModel> lstData)
        {
            chart.Title.Enabled = false;
            chart.SetBackgroundColor(Color.Transparent);

            var prAxis = new CategoryAxis();
            prAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = (ChartAxis)prAxis;

            var secondaryIaxis = new NumericalAxis();
            secondaryIaxis.Title.Text = secondaryTitle;
            // The axis, data labels and tooltip share the same number format, so values look the
            // same everywhere.
            secondaryIaxis.LabelStyle.LabelFormat = "#,###.##";
            chart.SecondaryAxis = (RangeAxisBase)secondaryIaxis;


            var aSeriesItem = new ColumnSeries();
            aSeriesItem.ItemsSource = lstData;
            aSeriesItem.XBindingPath = "PayrollYear";
            aSeriesItem.YBindingPath = "Value";
            aSeriesItem.DataMarker.ShowLabel = true;
            aSeriesItem.Label = secondaryTitle;
            aSeriesItem.DataMarker.LabelStyle.LabelFormat = "#,###.##";
            aSeriesItem.EnableAnimation = true;
            aSeriesItem.TooltipEnabled = true;

            var toolTipBehavior = new ChartTooltipBehavior();
            toolTipBehavior.LabelFormat = "#,###.##";
            chart.Behaviors.Add(toolTipBehavior);

            // Clearing first means picking another employee replaces the bars instead of stacking
            // a second series.
            chart.Series.Clear();
            chart.Series.Add(aSeriesItem);
            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
        }
        /// <summary>
        /// Draws two column series over months 1 through 12: lstData2 labelled with the previous
        /// year, and lstData1 labelled with the current year in a fixed colour. The labels come
        /// from the clock, matching how the caller filters the data.
        /// </summary>
        private void FillComparableChart(string primaryTitle, string secondaryTitle, SfChart chart, List<SalaryDashboardModel> lstData1, List<SalaryDashboardModel> lstData2)
        {
            chart.Title.Enabled = false;
            chart.SetBackgroundColor(Color.Transparent);

            var prAxis = new CategoryAxis();
            prAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = (ChartAxis)prAxis;

            var secondaryIaxis = new NumericalAxis();
            secondaryIaxis.Title.Text = secondaryTitle;
            // Whole-number axis labels here, unlike the two-decimal year charts.
            secondaryIaxis.LabelStyle.LabelFormat = "#,##0";
            chart.SecondaryAxis = (RangeAxisBase)secondaryIaxis;


            var aSeriesItem = new ColumnSeries();
            aSeriesItem.ItemsSource = lstData1;
            aSeriesItem.XBindingPath = "PayrollMonth";
            aSeriesItem.YBindingPath = "Value";
            aSeriesItem.Color = Color.ParseColor("#00AFEF");
            // Labels on bars are turned off for both series; values appear only through the
            // tooltip.
            aSeriesItem.DataMarker.ShowLabel = false;
            aSeriesItem.Label = DateTime.Now.Year.ToString();

            aSeriesItem.EnableAnimation = true;
            aSeriesItem.DataMarker.LabelStyle.LabelFormat = "#,###.##";
            aSeriesItem.TooltipEnabled = true;

            var bseriesItem = new ColumnSeries();
            bseriesItem.ItemsSource = lstData2;
            bseriesItem.XBindingPath = "PayrollMonth";
            bseriesItem.YBindingPath = "Value";
            bseriesItem.DataMarker.LabelStyle.LabelFormat = "#,###.##";
            bseriesItem.DataMarker.ShowLabel = false;
            bseriesItem.Label = (DateTime.Now.Year - 1).ToString();
            bseriesItem.EnableAnimation = true;
            bseriesItem.TooltipEnabled = true;

            var toolTipBehavior = new ChartTooltipBehavior();
            toolTipBehavior.LabelFormat = "#,###.##";
            chart.Behaviors.Add(toolTipBehavior);

            // The previous year is added before the current one, so it comes first in each month
            // group and in the legend.
            chart.Series.Clear();
            chart.Series.Add(bseriesItem);
            chart.Series.Add(aSeriesItem);

            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
        }
        #endregion
        #region Event
        /// <summary>
        /// Each fill of the picker, both the initial preselection and later user choices, reloads
        /// the dashboard for the employee it now holds.
        /// </summary>
        private void CdeEmployee_Filled(object sender, EventArgs e)
        {
            LoadDashboardData();
        }
        #endregion
    }
}
