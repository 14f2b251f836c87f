/*
 * Shows an employee's furlough and illness hours as summary totals and three charts, limited to
 * the employees the signed-in user may pick. InitControls binds the views, hooks the chart render
 * events and the employee editor's Filled event, then calls LoadDirectorData. LoadDirectorData
 * builds the editor's selection criteria from the user's director departments and fills the editor
 * with the user's own record. Each time the editor raises Filled, LoadDashboardData fetches the
 * time data, fills the totals and redraws the charts. The render counters and flags are shared
 * with OnBackPressed, which uses them to decide when back navigation may proceed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Com.Syncfusion.Charts;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using Android.Graphics;
using Android.Provider;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Utils;
using Android.Content.PM;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using AndroidX.CardView.Widget;
using SolmeVik.Droid.Controls;

namespace SolmeVik.HREmployeeMobile.Activities
{
    [Activity(Label = "Чөлөөний хяналт", ScreenOrientation = ScreenOrientation.Portrait)]
	public class FurloughDashboardActivity : BaseAppCompatActivity
    {
        #region Оруулгын хэсэг

        private SfChart chartFurloughByYear, chartFurloughByMonth, chartIllByYear;
        private SmartTextView txtSumFurlough, txtAverageFurlough, txtFurloughThisYear, txtIllThisYear;
        private ScrollView svFurlough;
        private CodeEdit cdeEmployee;
        private SmartImageView imgNullFurlough;
        private CardView llFilter;

        /// <summary>
        /// The year and month flags start false and are set by the SeriesRendered handlers; the
        /// counters only ever move from 0 to 1 and mark that the first render event of each chart
        /// has been seen.
        /// </summary>
        private bool isYearChartRendered;
        private int loadYearCount;
        private bool isMonthChartRendered;
        private int loadMonthCount;

        /// <summary>
        /// A missing key in the employee editor reads as 0, and LoadDashboardData treats 0 as "no
        /// employee chosen".
        /// </summary>
        private long EmployeePkId
        {
            get { return (cdeEmployee.GetPkId() == null ? 0 : cdeEmployee.GetPkId().Value); }
            set { this.cdeEmployee.PkId = value; }
        }
        #endregion //Оруулгын хэсэг

        public FurloughDashboardActivity()
            : base()
        {
            LayoutName = "furlough_dashboard";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                // Views are looked up by their string names in the "furlough_dashboard" layout set
                // in the constructor.
                svFurlough = this.FindViewById<ScrollView>("svFurlough");
                imgNullFurlough = this.FindViewById<SmartImageView>("imgNullFurlough");
                txtSumFurlough = this.FindViewById<SmartTextView>("txtSumFurlough");
                txtAverageFurlough = this.FindViewById<SmartTextView>("txtAverageFurlough");
                txtFurloughThisYear = this.FindViewById<SmartTextView>("txtFurloughThisYear");
                txtIllThisYear = this.FindViewById<SmartTextView>("txtIllThisYear");
                chartFurloughByYear = this.FindViewById<SfChart>("chartFurloughByYear");
                chartFurloughByMonth = this.FindViewById<SfChart>("chartFurloughByMonth");
                chartIllByYear = this.FindViewById<SfChart>("chartIllByYear");
                cdeEmployee = this.FindViewById<CodeEdit>("cdeEmployee");
                llFilter = this.FindViewById<CardView>("llFilter");

                // Handlers are attached before any data loads so that the chart's first render is
                // counted.
                chartFurloughByMonth.SeriesRendered += ChartFurloughByMonth_SeriesRendered;
                chartFurloughByYear.SeriesRendered += ChartFurloughByYear_SeriesRendered;

                // Keeps the soft keyboard hidden when the screen opens, even though the employee
                // editor is an input field.
                this.Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);

                cdeEmployee.CodeEditId = "MobileEmployee";
                cdeEmployee.Filled += CdeEmployee_Filled;

                // Must run after cdeEmployee is found, since it sets the editor's criteria and
                // fills it.
                LoadDirectorData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        private void ChartFurloughByYear_SeriesRendered(object sender, EventArgs e)
        {
            // The first SeriesRendered event only raises the counter to 1; the flag is set from
            // the second event on.
            if (loadYearCount == 0)
            {
                loadYearCount++;
                return;
            }

            isYearChartRendered = true;
        }

        private void ChartFurloughByMonth_SeriesRendered(object sender, EventArgs e)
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
            // Back is ignored while the month chart has series and either chart has not yet
            // reported a render after its first one; with no series, for example before any data
            // loads, back works normally.
            if (chartFurloughByMonth.Series.Count > 0 && (!isYearChartRendered || !isMonthChartRendered))
                return;

            base.OnBackPressed();

        }

        /// <summary>
        /// Loads the user's director departments and Employee record in one business-logic session,
        /// then turns them into the criteria that limit which employees the editor offers.
        /// </summary>
        private async void LoadDirectorData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                List<Department> directorDepartments = new List<Department>();
                Employee employee = new Employee();

                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    directorDepartments = await businessLogic.GetDirectorDepartments();
                    employee = (await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId)) as Employee;
                }

                string deptPkIdList = string.Empty;

                // Builds a comma-separated list of quoted keys; departments 5 and 9 give "'5',
                // '9'". The filter card is shown only when at least one department comes back, so
                // other users stay fixed on their own record.
                if (directorDepartments != null && directorDepartments.Count > 0)
                {
                    foreach (var dept in directorDepartments)
                    {
                        if (!string.IsNullOrEmpty(deptPkIdList))
                        {
                            deptPkIdList = string.Format("{0}, '{1}'", deptPkIdList, dept.PkId);
                        }
                        else
                        {
                            deptPkIdList = string.Format("'{0}'", dept.PkId.ToString());
                        }
                    }
                    llFilter.Visibility = ViewStates.Visible;
                }

                string criteria = string.Empty;
                // With no departments the user can only see themselves.
                if (string.IsNullOrEmpty(deptPkIdList))
                {
                    criteria = string.Format("PkId ={0}", employee.PkId);
                }
                else if (!deptPkIdList.Contains(string.Format("'{0}'", employee.DepartmentPkId)))
                {
                    criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + deptPkIdList + ") OR PkId = " + employee.PkId.ToString();
                }
                else
                {
                    criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + deptPkIdList + ")";
                }
                cdeEmployee.Criteria = criteria;

                // Starts with the signed-in user selected; the dashboard loads when the editor
                // raises Filled.
                cdeEmployee.FillByPkId(employee.PkId);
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
        /// Loads the selected employee's time data and fills every summary text and chart; it warns
        /// and stops if no employee is selected.
        /// </summary>
        private async void LoadDashboardData()
        {
            if (EmployeePkId == 0)
            {
                UserInterfaceUtils.ShowWarning(this, "Ажилтан сонгогдоогүй байна", "Анхааруулга");
                return;
            }

            try
            {
                UserInterfaceUtils.ShowLoading(this);
                var dictData = new Dictionary<string, object>();
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    // The result dictionary is read below by the keys "FurloughTime" and
                    // "IllTime", each expected to hold a list of TimeBalanceDashboardModel.
                    dictData = await businessLogic.GetEmployeeTimeBalanceData("FurloughDashboard", EmployeePkId);
                }

                var lstFurlough = dictData["FurloughTime"] as List<TimeBalanceDashboardModel>;
                var lstIll = dictData["IllTime"] as List<TimeBalanceDashboardModel>;

                // The scroll view is shown if either list has rows; if both are empty, the
                // placeholder image is shown instead.
                if (lstFurlough.Count > 0 || lstIll.Count > 0)
                {
                    svFurlough.Visibility = ViewStates.Visible;
                    imgNullFurlough.Visibility = ViewStates.Gone;

                    txtSumFurlough.Text = string.Format("{0:N0} цаг", lstFurlough.Sum(a => a.Value1));
                    // Averages over the number of rows, not over years: rows of 8, 16 and 6 hours
                    // give a sum of 30 and an average of 10. An empty list shows 0 instead of
                    // dividing by zero.
                    txtAverageFurlough.Text = string.Format("{0:N0} цаг", (lstFurlough.Count > 0 ? lstFurlough.Sum(a => a.Value1) / lstFurlough.Count : 0));
                    // Only rows whose Year equals the current calendar year are counted.
                    txtFurloughThisYear.Text = string.Format("{0:N0} цаг", lstFurlough.Where(a => a.Year == DateTime.Now.Year).Sum(a => a.Value1));
                    txtIllThisYear.Text = string.Format("{0:N0} цаг", lstIll.Where(a => a.Year == DateTime.Now.Year).Sum(a => a.Value1));

                    // Merges all rows of one year into a single point, so two rows of one year
                    // with 4 and 6 hours become one column of 10.
                    var lstFurloughByYear = lstFurlough.GroupBy(l => l.Year).Select(a => new TimeBalanceDashboardModel()
                    {
                        Year = a.First().Year,
                        Value1 = a.Sum(c => c.Value1)
                    }).ToList();
                    if (lstFurloughByYear is null)
                    {
                        lstFurloughByYear = new List<TimeBalanceDashboardModel>();
                    }
                    FillChart("Жил", "Чөлөөний цаг", chartFurloughByYear, lstFurloughByYear);


                    var lstIllByYear = lstIll.GroupBy(l => l.Year).Select(a => new TimeBalanceDashboardModel()
                    {
                        Year = a.First().Year,
                        Value1 = a.Sum(c => c.Value1)
                    }).ToList();
                    if (lstIllByYear is null)
                    {
                        lstIllByYear = new List<TimeBalanceDashboardModel>();
                    }
                    FillChart("Жил", "Өвчтэй байсан цаг", chartIllByYear, lstIllByYear);

                    // Both month lists are padded to 12 entries and sorted by Month so the two
                    // series line up month by month.
                    var lstFurlouhByThisMonth = FillMonthData(lstFurlough.Where(a => a.Year == DateTime.Now.Year).ToList(), DateTime.Now.Year)
                                                        .OrderBy(a => a.Month).ToList();

                    var lstFurlouhByLastMonth = FillMonthData(lstFurlough.Where(a => a.Year == (DateTime.Now.Year - 1)).ToList(), (DateTime.Now.Year - 1))
                                                       .OrderBy(a => a.Month).ToList();

                    FillComparableChart("Сар", "Чөлөөний цаг", chartFurloughByMonth, lstFurlouhByThisMonth, lstFurlouhByLastMonth);
                }
                else
                {
                    svFurlough.Visibility = ViewStates.Gone;
                    imgNullFurlough.Visibility = ViewStates.Visible;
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
        /// Pads the list so months 1 to 12 each have an entry; missing months get a zero-valued
        /// model stamped with the given year. Data for months 3 and 7 gains 10 zero entries, giving
        /// 12. Months already present are left alone, and a null list is replaced by an empty one
        /// first. The list passed in is changed in place and also returned.
        /// </summary>
        private List<TimeBalanceDashboardModel> FillMonthData(List<TimeBalanceDashboardModel> lstData, int Year)
        {
            if (lstData == null || lstData.Count == 0)
            {
                lstData = new List<TimeBalanceDashboardModel>();
            }
            for (int i = 1; i <= 12; i++)
            {

                TimeBalanceDashboardModel model = lstData.Where(a => a.Month == i).FirstOrDefault();
                if (model == null)
                {
                    model = new TimeBalanceDashboardModel();
                    model.Year = Year;
                    model.Month = i;
                    model.Value1 = 0;
                    model.Value2 = 0;
                    model.DayCount = 0;
                    lstData.Add(model);
                }
            }
            return lstData;
        }

        /// <summary>
        /// Draws one column series per chart with Year as the category and Value1 as the height;
        /// the series binds to these names, so renaming the model properties breaks the chart
        /// without a compile error.
        /// </summary>
        private void FillChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData)
        {
            chart.Title.Enabled = false;
            chart.SetBackgroundColor(Color.Transparent);

            var primaryAxis = new CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = primaryAxis;

            var secondaryAxis = new NumericalAxis();
            secondaryAxis.Title.Text = secondaryTitle;
            chart.SecondaryAxis = secondaryAxis;

            var columnSeries1 = new ColumnSeries();
            columnSeries1.ItemsSource = lstData;
            columnSeries1.XBindingPath = "Year";
            columnSeries1.YBindingPath = "Value1";
            columnSeries1.DataMarker.ShowLabel = true;
            columnSeries1.Label = secondaryTitle;
            columnSeries1.EnableAnimation = true;
            columnSeries1.TooltipEnabled = true;

            // Clearing first keeps earlier series from piling up when another employee is selected
            // and the chart is filled again.
            chart.Series.Clear();
            chart.Series.Add(columnSeries1);
            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Draws two month-by-month column series from the same Month and Value1 bindings: lstData1
        /// is labelled with the current year and lstData2 with the previous year.
        /// </summary>
        private void FillComparableChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData1, List<TimeBalanceDashboardModel> lstData2)
        {
            chart.Title.Enabled = false;
            chart.SetBackgroundColor(Color.Transparent);

            var primaryAxis = new CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = primaryAxis;

            var secondaryAxis = new NumericalAxis();
            secondaryAxis.Title.Text = secondaryTitle;
            chart.SecondaryAxis = secondaryAxis;

            var columnSeries1 = new ColumnSeries();
            columnSeries1.ItemsSource = lstData1;
            columnSeries1.XBindingPath = "Month";
            columnSeries1.YBindingPath = "Value1";
            // Only the current-year series gets a fixed color; the previous-year series uses the
            // chart's default color.
            columnSeries1.Color = Color.ParseColor("#00AFEF");
            columnSeries1.DataMarker.ShowLabel = true;
            columnSeries1.Label = DateTime.Now.Year.ToString();
            columnSeries1.EnableAnimation = true;
            columnSeries1.TooltipEnabled = true;

            var columnSeries2 = new ColumnSeries();
            columnSeries2.ItemsSource = lstData2;
            columnSeries2.XBindingPath = "Month";
            columnSeries2.YBindingPath = "Value1";
            columnSeries2.DataMarker.ShowLabel = true;
            columnSeries2.Label = (DateTime.Now.Year - 1).ToString();
            columnSeries2.EnableAnimation = true;
            columnSeries2.TooltipEnabled = true;

            chart.Series.Clear();
            // The previous year is added before the current year, so its columns and legend entry
            // come first in each month.
            chart.Series.Add(columnSeries2);
            chart.Series.Add(columnSeries1);
            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Runs on every Filled event, so each new employee choice reloads the whole dashboard.
        /// </summary>
        private void CdeEmployee_Filled(object sender, EventArgs e)
        {
            LoadDashboardData();
        }
    }
}
