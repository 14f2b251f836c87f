/*
 * Shows an employee's time-balance dashboard: per-year totals, this-year and this-month sums, and
 * two column charts. InitControls binds the views, hooks chart render events and the employee
 * picker's Filled event, then calls LoadDirectorData. LoadDirectorData limits the picker to the
 * current user's departments and fills it with the user's own record. Each Filled event runs
 * LoadDashboardData, which fetches the records, writes the summary texts and rebuilds both charts.
 * The two render flags are shared by the chart handlers and OnBackPressed, so back navigation is
 * ignored while freshly loaded charts have not finished drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using Com.Syncfusion.Charts;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Хоцролтын хяналт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LagDashboardActivity : BaseAppCompatActivity
    {
        
        #region Controls

        private SfChart chartLagByYear;
        private SfChart chartLagByMonth;
        private SmartTextView txtSumLag;
        private SmartTextView txtAverageLag;
        private SmartTextView txtLagThisYear;
        private SmartTextView txtLagThisMonth;
        private ScrollView svLag;
        private CodeEdit cdeEmployee;
        private CardView llFilter;
        private SmartImageView imgNullLag;

        #endregion

        #region Properties

        /// <summary>
        /// Starts true so that back works before any data has loaded; LoadDashboardData clears it
        /// when it rebinds the charts, and the year chart's SeriesRendered handler sets it again.
        /// </summary>
        private bool isYearChartRendered = true;
        /// <summary>
        /// Counts SeriesRendered events to skip on the year chart. Nothing resets it, so only the
        /// first event in the activity's lifetime is ignored.
        /// </summary>
        private int loadYearCount = 0;
        private bool isMonthChartRendered = true;
        private int loadMonthCount = 0;
        /// <summary>
        /// Reads 0 when the picker has no selection (GetPkId returns null), and LoadDashboardData
        /// treats 0 as "nothing selected".
        /// </summary>
        private long EmployeePkId
        {
            get { return cdeEmployee.GetPkId() ?? 0; }
            set { cdeEmployee.PkId = value; }
        }
        #endregion

        public LagDashboardActivity()
        {
            LayoutName = "lag_dashboard";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();
    

                svLag = this.FindViewById<ScrollView>("svLag");
                imgNullLag = this.FindViewById<SmartImageView>("imgNullLag");
                txtSumLag = this.FindViewById<SmartTextView>("txtSumLag");
                txtAverageLag = this.FindViewById<SmartTextView>("txtAverageLag");
                txtLagThisYear = this.FindViewById<SmartTextView>("txtLagThisYear");
                txtLagThisMonth = this.FindViewById<SmartTextView>("txtLagThisMonth");
                chartLagByYear = this.FindViewById<SfChart>("chartLagByYear");
                chartLagByMonth = this.FindViewById<SfChart>("chartLagByMonth");
                cdeEmployee = this.FindViewById<CodeEdit>("cdeEmployee");
                llFilter = this.FindViewById<CardView>("llFilter");

                // Handlers are attached before LoadDirectorData runs, so renders caused by the
                // first data load are already counted.
                chartLagByMonth.SeriesRendered += ChartLagByMonth_SeriesRendered;
                chartLagByYear.SeriesRendered += ChartLagByYear_SeriesRendered;

                Window.SetSoftInputMode(SoftInput.StateHidden);
                
                cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
                cdeEmployee.Filled += CdeEmployee_Filled;

                // Async void call: InitControls returns before the data arrives, and errors inside
                // it are reported by its own catch, not by the one below.
                LoadDirectorData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void ChartLagByYear_SeriesRendered(object sender, EventArgs e)
        {
            // The first render event ever raised is ignored and leaves the flag unchanged; every
            // later event marks the chart as drawn.
            if (loadYearCount == 0)
            {
                loadYearCount++;
                return;
            }
            isYearChartRendered = true;
        }

        private void ChartLagByMonth_SeriesRendered(object sender, EventArgs e)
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
            // While either chart is mid-render after a reload, pressing back does nothing.
            if (!isYearChartRendered || !isMonthChartRendered) return;
            base.OnBackPressed();
        }

        #region Data

        private async void LoadDirectorData()
        {
            try
            {
                List<Department> directorDepartments = new List<Department>();
                Employee directorEmployee = new Employee();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorDepartments = await businessLogic.GetDirectorDepartments();
                    // Cast with as: if the result is not an Employee, directorEmployee is null and
                    // the PkId reads below throw into the catch.
                    directorEmployee = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId) as Employee;
                    
                }

                var director = string.Empty;
                // Joins department keys into a quoted SQL list, e.g. departments 5 and 7 give
                // "'5', '7'". The filter card is shown only when at least one department comes
                // back.
                if (directorDepartments != null && directorDepartments.Count > 0)
                {
                    foreach (var item in directorDepartments)
                    {
                        if (!string.IsNullOrEmpty(director))
                        {
                            director = string.Format("{0}, '{1}'", director, item.PkId);
                        }
                        else
                        {
                            director = string.Format("'{0}'", item.PkId.ToString());
                        }
                    }

                    llFilter.Visibility = ViewStates.Visible;
                }

                var dataCriteria = string.Empty;
                // No departments: the picker is limited to the user's own record.
                if (string.IsNullOrEmpty(director))
                {
                    dataCriteria = string.Format("PkId ={0}", directorEmployee.PkId);
                }
                else if (!director.Contains(directorEmployee.DepartmentPkId.ToString()))
                {
                    // The user's department is not among those returned. AND binds tighter than
                    // OR, so this selects non-"Reclusion" employees in the listed departments plus
                    // the user's own record.
                    dataCriteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + director + ") OR PkId = " + directorEmployee.PkId.ToString();
                }
                else
                {
                    dataCriteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + director + ")";
                }
                // The criteria must be set before FillByPkId so the picker looks up under the new
                // filter. The picker's Filled event, wired in InitControls, is what runs
                // LoadDashboardData.
                cdeEmployee.SolmeVik.Criteria = dataCriteria;
                cdeEmployee.FillByPkId(directorEmployee.PkId);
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

        private async void LoadDashboardData()
        {
            // Without a selected employee a warning is shown and no loading indicator is opened.
            if (EmployeePkId == 0)
            {
                UserInterfaceUtils.ShowWarning(this, "Ажилтан сонгогдоогүй байна", "Анхааруулга");
                return;
            }

            try
            {
                UserInterfaceUtils.ShowLoading(this);

                Dictionary<string, object> dicData = new Dictionary<string, object>();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    dicData = await businessLogic.GetEmployeeTimeBalanceData("LagDashboard", EmployeePkId);
                }

                // A missing key makes the indexer throw KeyNotFoundException, which ends in the
                // error dialog. A value of another type gives null and falls to the empty-state
                // branch.
                var lstData = dicData["TimeBalanceData"] as List<TimeBalanceDashboardModel>;
                if (lstData != null && lstData.Count > 0)
                {
                    svLag.Visibility = ViewStates.Visible;
                    imgNullLag.Visibility = ViewStates.Gone;
                    // Cleared before the charts are rebuilt, so OnBackPressed blocks until the
                    // next SeriesRendered events.
                    isYearChartRendered = false;
                    isMonthChartRendered = false;

                    txtSumLag.Text = string.Format("{0:N0} цаг", (lstData.Sum(a => a.Value1)));
                    // Average per record, not per year or month: three records summing 12 hours
                    // show "4 цаг". N0 prints no decimals.
                    txtAverageLag.Text = string.Format("{0:N0} цаг", ((lstData.Sum(a => a.Value1) / lstData.Count)));
                    txtLagThisYear.Text = string.Format("{0:N0} цаг", lstData.Where(a => a.Year == DateTime.Now.Year).Sum(a => a.Value1));
                    txtLagThisMonth.Text = string.Format("{0:N0} цаг", lstData.Where(a => a.Year == DateTime.Now.Year && a.Month==DateTime.Now.Month).Sum(a => a.Value1));

                    // One row per year holding that year's summed Value1. For example, rows 2023:3
                    // and 2023:5 become 2023:8. Year is copied from the group's first row, which
                    // equals the key.
                    var groupByData = lstData.GroupBy(l => l.Year).Select(a => new TimeBalanceDashboardModel { Year = a.First().Year, Value1 = a.Sum(c => c.Value1) }).ToList();
                    if (groupByData != null && groupByData.Count > 0)
                    {
                        FillChart("Жил", "Хоцорсон цаг", chartLagByYear, groupByData);
                    }

                    // Only rows of the current calendar year feed the blue series; the rows of the
                    // year before feed the second series.
                    var lagThisMonth = lstData.Where(a => a.Year == DateTime.Now.Year).ToList();
                    // FillMonthData appends the missing months at the end, so the result is sorted
                    // to put January to December in order on the month axis.
                    var modelThisMonth = FillMonthData(lagThisMonth, DateTime.Now.Year).OrderBy(a=>a.Month).ToList();
                    var lagLastMonth = lstData.Where(a => a.Year == DateTime.Now.Year-1).ToList();
                    var modelLastMonth = FillMonthData(lagLastMonth, DateTime.Now.Year-1).OrderBy(a=>a.Month).ToList();
                    FillComparableChart("Сар", "Хоцорсон цаг", chartLagByMonth, modelThisMonth, modelLastMonth);
                }
                else
                {
                    svLag.Visibility = ViewStates.Gone;
                    imgNullLag.Visibility = ViewStates.Visible;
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

        private List<TimeBalanceDashboardModel> FillMonthData(List<TimeBalanceDashboardModel> lstData, int Year)
        {
            // A null or empty list is replaced by a new one, so twelve zero rows are returned.
            if (lstData == null || lstData.Count==0)
            {
                lstData = new List<TimeBalanceDashboardModel>();
            }

            // Pads the list to cover months 1–12. If months 1 and 3 are present, months 2 and 4–12
            // are appended with zero values, giving 12 rows. The list passed in is modified and
            // returned, and duplicate months are left as they are.
            for (int i = 1; i <= 12; i++)
            {
                var timeData = lstData.Where(a => a.Month == i).FirstOrDefault();
                if (timeData == null)
                {
                    timeData = new TimeBalanceDashboardModel();
                    timeData.Year = Year;
                    timeData.Month = i;
                    timeData.Value1 = 0;
                    timeData.Value2 = 0;
                    timeData.DayCount = 0;
                    lstData.Add(timeData);
                }
            }
            return lstData;
        }

        #endregion

        #region Chart

        /// <summary>
        /// Rebuilds the chart from scratch on each call: new axes replace the old ones and the
        /// series list is cleared. This keeps repeated loads from stacking series.
        /// </summary>
        private void FillChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData)
        {
            var title = chart.Title;
            title.Enabled = false;

            chart.SetBackgroundColor(Color.Transparent);

            CategoryAxis primaryAxis = new CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = primaryAxis;

            NumericalAxis secondaryAxis = new NumericalAxis();
            secondaryAxis.Title.Text = secondaryTitle;
            chart.SecondaryAxis = secondaryAxis;

            ColumnSeries series = new ColumnSeries();
            series.ItemsSource =lstData;
            // Binds by property name, so Year and Value1 must stay public properties on
            // TimeBalanceDashboardModel.
            series.XBindingPath = "Year";
            series.YBindingPath = "Value1";
            series.DataMarker.ShowLabel = true;
            series.Label = secondaryTitle;
            series.EnableAnimation = true;
            series.TooltipEnabled = true;

            chart.Series.Clear();
            chart.Series.Add(series);
            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// lstData1 is the current year, drawn in the fixed blue colour. lstData2 is the previous
        /// year, left at the chart's default colour. Legend labels are taken from the current date,
        /// not from the data.
        /// </summary>
        private void FillComparableChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData1,List<TimeBalanceDashboardModel> lstData2)
        {
            var title = chart.Title;
            title.Enabled = false;

            chart.SetBackgroundColor(Color.Transparent);

            CategoryAxis primaryAxis = new CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = primaryAxis;

            NumericalAxis secondaryAxis = new NumericalAxis();
            secondaryAxis.Title.Text = secondaryTitle;
            chart.SecondaryAxis = secondaryAxis;
       
            ColumnSeries series = new ColumnSeries();
            series.ItemsSource = lstData1;
            series.XBindingPath = "Month";
            series.YBindingPath = "Value1";
            series.Color = Color.ParseColor("#00AFEF");
            series.DataMarker.ShowLabel = true;
            series.Label = DateTime.Now.Year.ToString();
            series.EnableAnimation = true;
            series.TooltipEnabled = true;

            ColumnSeries series2 = new ColumnSeries();
            series2.ItemsSource = lstData2;
            series2.XBindingPath = "Month";
            series2.YBindingPath = "Value1";
            series2.DataMarker.ShowLabel = true;
            series2.Label = (DateTime.Now.Year-1).ToString();
            series2.EnableAnimation = true;
            series2.TooltipEnabled = true;

            chart.Series.Clear();
            // The previous year is added first, so its column comes before the current year's
            // within each month and in the legend.
            chart.Series.Add(series2);
            chart.Series.Add(series);
            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.Visibility = Visibility.Visible;
        }
      

        #endregion

        #region events
        /// <summary>
        /// Each fill of the picker, whether from LoadDirectorData or from a new user selection,
        /// reloads the whole dashboard.
        /// </summary>
        private void CdeEmployee_Filled(object sender, EventArgs e)
        {
            LoadDashboardData();
        }

        #endregion
    }
}
