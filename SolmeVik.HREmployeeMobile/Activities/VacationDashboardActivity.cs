/*
 * Shows an employee's vacation-day statistics as three totals and two column charts. InitControls
 * finds the views, hooks the chart render events and the employee picker's Filled event, then
 * calls LoadDirectorData. That method builds the picker's filter criteria from the user's director
 * departments and pre-fills the picker with the user. Each Filled event runs LoadDashboardData,
 * which fetches time-balance rows and draws a per-year chart and a chart comparing this year's
 * months with last year's. Back navigation waits until both charts have finished rendering, or
 * until a load path sets the flags directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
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
using Android.Views;

namespace SolmeVik.HREmployeeMobile.Activities
{
	[Activity(Label = "Ээлжийн амралтын хяналт", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
	public class VacationDashboardActivity : BaseAppCompatActivity
	{

		SfChart chartVacationByYear;
		SfChart chartVacationByMonth;
		SmartTextView txtSumVacation, txtAverageVacation, txtVacationThisYear;
		ScrollView svVacation;
		SmartImageView imgNullVacation;
		CodeEdit cdeEmployee;
		CardView llFilter;
		/// <summary>
		/// These two flags gate OnBackPressed. The second SeriesRendered event of the matching
		/// chart sets each one, and the error, empty-data and no-employee paths force both to true.
		/// </summary>
		bool isChartRendered;
		bool isMonthRendered;
		/// <summary>
		/// These counters only ever go from 0 to 1. They exist so that the first render event of
		/// each chart is skipped.
		/// </summary>
		int loadCount;
		int monthCount;

		public VacationDashboardActivity()
		{
			LayoutName = "vacation_dashboard";
		}

		long EmployeePkId
		{
			// GetPkId returns a nullable value. A null becomes 0, which LoadDashboardData treats
			// as "no employee selected".
			get { return (cdeEmployee.GetPkId() == null) ? 0 : (long)cdeEmployee.GetPkId(); }
			set { cdeEmployee.PkId = (long)value; }
		}

		public override void InitControls()
		{
			try
			{
				base.InitControls();
				svVacation = ResourcesUtils.FindViewById<ScrollView>(this, "svVacation");
				imgNullVacation = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNullVacation");
				txtSumVacation = ResourcesUtils.FindViewById<SmartTextView>(this, "txtSumVacation");
				txtAverageVacation = ResourcesUtils.FindViewById<SmartTextView>(this, "txtAverageVacation");
				txtVacationThisYear = ResourcesUtils.FindViewById<SmartTextView>(this, "txtVacationThisYear");
				chartVacationByYear = ResourcesUtils.FindViewById<SfChart>(this, "chartVacationByYear");
				chartVacationByMonth = ResourcesUtils.FindViewById<SfChart>(this, "chartVacationByMonth");
				cdeEmployee = ResourcesUtils.FindViewById<CodeEdit>(this, "cdeEmployee");
				llFilter = ResourcesUtils.FindViewById<CardView>(this, "llFilter");
				// The render handlers are attached before any data is loaded, so every render of
				// the charts is counted.
				chartVacationByYear.SeriesRendered += ChartVacationByYear_SeriesRendered;
				chartVacationByMonth.SeriesRendered += ChartVacationByMonth_SeriesRendered;
				Window.SetSoftInputMode(SoftInput.StateHidden);
				cdeEmployee.SolmeVik.CodeEditId = "MobileEmployee";
				// Filled is subscribed before LoadDirectorData runs, because that method fills the
				// picker with the current user.
				cdeEmployee.Filled += CdeEmployee_Filled;
				LoadDirectorData();
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(this, ex, "Алдаа");
			}
		}

		private void ChartVacationByMonth_SeriesRendered(object sender, EventArgs e)
		{
			// The first render event is ignored. Only a later render marks the monthly chart as
			// done.
			if (monthCount == 0)
			{
				monthCount += 1;
				return;
			}
			isMonthRendered = true;
		}

		private void ChartVacationByYear_SeriesRendered(object sender, EventArgs e)
		{
			if (loadCount == 0)
			{
				loadCount += 1;
				return;
			}
			isChartRendered = true;
		}

		public override void OnBackPressed()
		{
			// Back presses do nothing until both charts are marked rendered.
			if (!isChartRendered || !isMonthRendered)
				return;

			base.OnBackPressed();
		}

		/// <summary>
		/// This is async void, so every exception must be caught here, and the loading indicator is
		/// closed in finally.
		/// </summary>
		private async void LoadDirectorData()
		{
			try
			{
				UserInterfaceUtils.ShowLoading(this);
				List<Department> directorDepartments = new List<Department>();
				Employee userEmployee = new Employee();
				using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
				{
					directorDepartments = await businessLogic.GetDirectorDepartments();
					object result = await businessLogic.GetByPkId("Employee", ApplicationController.CurrentUser.PkId);
					userEmployee = result as Employee;
				}
				// Builds a comma-separated list of quoted keys. For example, departments 5 and 7
				// give "'5', '7'".
				string departmentPks = string.Empty;
				if (directorDepartments != null && directorDepartments.Count > 0)
				{
					foreach (Department item in directorDepartments)
					{
						if (!string.IsNullOrEmpty(departmentPks))
							departmentPks = string.Format("{0}, '{1}'", departmentPks, item.PkId);
						else
							departmentPks = string.Format("'{0}'", item.PkId.ToString());
					}
					// The filter card is shown only to users who direct at least one department.
					llFilter.Visibility = ViewStates.Visible;
				}
				string criteria = string.Empty;
				// There are three cases. With no departments, the user sees only themselves. If
				// the user's department is missing from the list, the user's own record is added.
				// Otherwise, the department filter alone already covers the user.
				if (string.IsNullOrEmpty(departmentPks))
				{
					criteria = string.Format("PkId ={0}", userEmployee.PkId);
				}
				else
					if (!departmentPks.Contains(userEmployee.DepartmentPkId.ToString()))
				{
					// The user's own PkId is joined with OR, so the user stays selectable even
					// though their department is outside the list.
					criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + departmentPks + ") OR PkId = " + userEmployee.PkId.ToString();
				}
				else
				{
					criteria = "EmployeeState <> 'Reclusion' AND DepartmentPkId IN (" + departmentPks + ")";
				}
				cdeEmployee.SolmeVik.Criteria = criteria;
				// Pre-selects the current user, which leads to the first dashboard load.
				cdeEmployee.FillByPkId(userEmployee.PkId);
			}
			catch (Exception ex)
			{
				// Releases the back button so that a failed load does not trap the user on this
				// screen.
				isChartRendered = isMonthRendered = true;
				UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
			}
			finally { UserInterfaceUtils.CloseLoading(); }
		}

		private async void LoadDashboardData()
		{
			// With no employee selected, the method warns and returns before any fetch. It
			// releases the back button because no chart will render.
			if (EmployeePkId == 0)
			{
				UserInterfaceUtils.ShowWarning(this, "Ажилтан сонгогдоогүй байна", "Анхааруулга");
				isChartRendered = isMonthRendered = true;
				return;
			}

			try
			{
				UserInterfaceUtils.ShowLoading(this);
				Dictionary<string, object> data = new Dictionary<string, object>();

				using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
				{
					data = await businessLogic.GetEmployeeTimeBalanceData("VacationDashboard", EmployeePkId);
				}

				// The indexer throws if the key is absent. The catch below handles that by showing
				// an error.
				List<TimeBalanceDashboardModel> timeBalanceData = data["TimeBalanceData"] as List<TimeBalanceDashboardModel>;
				if (timeBalanceData != null && timeBalanceData.Count > 0)
				{
					svVacation.Visibility = ViewStates.Visible;
					imgNullVacation.Visibility = ViewStates.Gone;

					txtSumVacation.Text = string.Format("{0:N0} өдөр", timeBalanceData.Sum(a => a.DayCount));
					// The average divides by the number of rows, not the number of years. For
					// example, rows of 10, 5 and 3 days give 18 / 3 = 6.
					txtAverageVacation.Text = string.Format("{0:N0} өдөр", timeBalanceData.Sum(a => a.DayCount) / timeBalanceData.Count);
					txtVacationThisYear.Text = string.Format("{0:N0} өдөр", timeBalanceData.Where(a => a.Year == DateTime.Now.Year).Sum(a => a.DayCount));

					// Collapses the rows to one per year. For example, two rows of 4 and 6 days in
					// year Y become a single Y row with 10.
					List<TimeBalanceDashboardModel> lstYearData = timeBalanceData.GroupBy(l => l.Year)
																	   .Select(a => new TimeBalanceDashboardModel
																	   {
																		   Year = a.First().Year,
																		   DayCount = a.Sum(c => c.DayCount)
																	   }).ToList();
					if (lstYearData == null)
						lstYearData = new List<TimeBalanceDashboardModel>();

					FillChart("Жил", "Амарсан хоног", chartVacationByYear, lstYearData);
					// The current and previous years are each padded to twelve months and then
					// ordered by Month, so both series line up on the category axis.
					List<TimeBalanceDashboardModel> data1 = FillMonthData(timeBalanceData.Where(a => a.Year == DateTime.Now.Year).ToList(), DateTime.Now.Year).OrderBy(a => a.Month).ToList();
					List<TimeBalanceDashboardModel> data2 = FillMonthData(timeBalanceData.Where(a => a.Year == DateTime.Now.Year - 1).ToList(), DateTime.Now.Year - 1).OrderBy(a => a.Month).ToList();
					FillComparableChart("Сар", "Амарсан хоног", chartVacationByMonth, data1, data2);
				}
				else
				{
					svVacation.Visibility = ViewStates.Gone;
					imgNullVacation.Visibility = ViewStates.Visible;
					isChartRendered = isMonthRendered = true;
				}
			}
			catch (Exception ex)
			{
				isChartRendered = isMonthRendered = true;
				UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
			}
			finally { UserInterfaceUtils.CloseLoading(); }
		}

		#region "Custom Function"

		private List<TimeBalanceDashboardModel> FillMonthData(List<TimeBalanceDashboardModel> lstData, int Year)
		{
			// A non-empty list is extended in place, so the caller's list gains the padding rows.
			if (lstData == null || lstData.Count == 0)
				lstData = new List<TimeBalanceDashboardModel>();

			// Adds a zero row for each month from 1 to 12 that has no entry. Existing rows,
			// including any duplicates, are left untouched.
			for (int i = 1; i <= 12; i++)
			{
				TimeBalanceDashboardModel matchedData = lstData.Where(a => a.Month == i).FirstOrDefault();
				if (matchedData == null)
				{
					matchedData = new TimeBalanceDashboardModel();
					matchedData.Year = Year;
					matchedData.Month = i;
					matchedData.Value1 = 0;
					matchedData.Value2 = 0;
					matchedData.DayCount = 0;
					lstData.Add(matchedData);
				}
			}

			return lstData;
		}

		/// <summary>
		/// Rebuilds the axes and the single Year-by-DayCount series each time it is called.
		/// </summary>
		private void FillChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData)
		{
			chart.Title.Enabled = false;
			chart.SetBackgroundColor(Android.Graphics.Color.Transparent);
			CategoryAxis xAxis = new CategoryAxis();
			xAxis.Title.Text = primaryTitle;
			chart.PrimaryAxis = xAxis;
			NumericalAxis yAxis = new NumericalAxis();
			yAxis.Title.Text = secondaryTitle;
			chart.SecondaryAxis = yAxis;

			ColumnSeries series = new ColumnSeries();
			series.ItemsSource = lstData;
			series.XBindingPath = "Year";
			series.YBindingPath = "DayCount";
			series.DataMarker.ShowLabel = true;
			series.Label = secondaryTitle;
			series.EnableAnimation = true;
			series.TooltipEnabled = true;

			// The series are cleared first so that a reload after a new employee is picked
			// replaces the old columns instead of stacking them.
			chart.Series.Clear();
			chart.Series.Add(series);

			chart.Legend.DockPosition = ChartDock.Bottom;
			chart.Legend.Visibility = Visibility.Visible;
		}

		private void FillComparableChart(string primaryTitle, string secondaryTitle, SfChart chart, List<TimeBalanceDashboardModel> lstData1, List<TimeBalanceDashboardModel> lstData2)
		{
			chart.Title.Enabled = false;
			chart.SetBackgroundColor(Android.Graphics.Color.Transparent);
			CategoryAxis xAxis = new CategoryAxis();
			xAxis.Title.Text = primaryTitle;
			chart.PrimaryAxis = xAxis;
			NumericalAxis yAxis = new NumericalAxis();
			yAxis.Title.Text = secondaryTitle;
			chart.SecondaryAxis = yAxis;

			ColumnSeries series = new ColumnSeries();
			series.ItemsSource = lstData1;
			series.XBindingPath = "Month";
			series.YBindingPath = "DayCount";
			series.Color = Android.Graphics.Color.ParseColor("#00AFEF");
			series.DataMarker.ShowLabel = true;
			// The legend labels come from the current year and the previous year, matching the
			// data that LoadDashboardData passes in.
			series.Label = DateTime.Now.Year.ToString();
			series.EnableAnimation = true;
			series.TooltipEnabled = true;

			ColumnSeries series1 = new ColumnSeries();
			series1.ItemsSource = lstData2;
			series1.XBindingPath = "Month";
			series1.YBindingPath = "DayCount";
			series1.DataMarker.ShowLabel = true;
			series1.Label = (DateTime.Now.Year - 1).ToString();
			series1.EnableAnimation = true;
			series1.TooltipEnabled = true;

			chart.Series.Clear();
			// The previous-year series is added before the current-year series, which sets their
			// order in the chart and the legend.
			chart.Series.Add(series1);
			chart.Series.Add(series);

			chart.Legend.DockPosition = ChartDock.Bottom;
			chart.Legend.Visibility = Visibility.Visible;
		}

		#endregion

		#region "Event Handler"

		private void CdeEmployee_Filled(object sender, EventArgs e)
		{
			// Every fill of the picker, including the initial pre-fill, reloads the whole
			// dashboard.
			LoadDashboardData();
		}

		#endregion

	}
}
