/*
 * Shows sales dashboards: three bar charts of Amount grouped by day, by month and by weekday.
 * InitControls binds the views, moves the filter panel into ecFilter and wires btnFilter. Pressing
 * btnFilter collapses the filter unless it is pinned and then calls LoadData. LoadData calls
 * GetSaleByDateDashboard with the date range and the optional location, block and room ids. It
 * keeps only rows of one fixed Type, splits them by DataType and draws each non-empty group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity.BusinessModel;
using SolmeVik.Droid.Controls;

namespace SolmeVik.HotelMobile
{
	[Activity(Label = "Борлуулалтын хяналт/хугацаагаар/")]
	public class SaleByDateDashboard : BaseAppCompatActivity
	{
		SmartDateView dateFilter;

		LinearLayout llMain;
		LinearLayout llFilter;
		ExpandableControl ecFilter;
		SmartButton btnFilter;

		CodeEdit cdeLocation;
		CodeEdit cdeBlock;
		CodeEdit cdeRoom;

		ScrollView svData;

		Com.Syncfusion.Charts.SfChart barChartSaleByDay;
		Com.Syncfusion.Charts.SfChart barChartSaleByMonth;
		Com.Syncfusion.Charts.SfChart barChartSaleByWeekDay;

		List<DashboardModel> model { get; set; }

		public SaleByDateDashboard()
		{
			ActivityId = "SaleByDateDashboard";
			LayoutName = "sale_by_date_dashboard";
		}

		public override void InitControls()
		{
			base.InitControls();

			dateFilter = FindViewById<SmartDateView>(Resource.Id.cldFilterDate);

			llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
			llFilter = FindViewById<LinearLayout>(Resource.Id.llSearchCriteria);
			ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);

			barChartSaleByDay = FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartSaleByDay);
			barChartSaleByMonth = FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartSaleByMonth);
			barChartSaleByWeekDay = FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartSaleByWeekDay);
			svData = FindViewById<ScrollView>(Resource.Id.svData);

			cdeLocation = FindViewById<CodeEdit>(Resource.Id.cdeLocation);
			cdeBlock = FindViewById<CodeEdit>(Resource.Id.cdeBlock);
			cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);

			btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);

			cdeLocation.SolmeVik.CodeEditId = "MobileLocation";
			cdeBlock.SolmeVik.CodeEditId = "MobileHotelBlock";
			cdeRoom.SolmeVik.CodeEditId = "MobileRoom";

			// Detaches the filter panel so it has no parent when ecFilter takes it, because an
			// Android view can belong to only one parent.
			llMain.RemoveView(llFilter);
			llFilter.Visibility = ViewStates.Visible;

			ecFilter.SetContentLayout(llFilter);

			// Hides the filter content unless it is pinned, then reloads with the current
			// selections.
			btnFilter.Click += delegate (object a, EventArgs b) {
				ecFilter.llContent.Visibility = ecFilter.isPinned ? ViewStates.Visible : ViewStates.Gone;
				LoadData();
			};
		}

		protected async override void LoadData()
		{
			try
			{
				UserInterfaceUtils.ShowLoading(this);

				using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
				{
					// A filter with no selection is sent as an empty string, and a selected filter
					// sends its PkId as text.
					var data = await businessLogic.GetSaleByDateDashboard(dateFilter.BeginDate, dateFilter.EndDate, cdeLocation.GetPkId().HasValue ? cdeLocation.PkId.ToString() : "",
	cdeBlock.GetPkId().HasValue ? cdeBlock.PkId.ToString() : "",
	cdeRoom.GetPkId().HasValue ? cdeRoom.PkId.ToString() : "");
					var dictionary = data;

					// If the entry is not a List<DashboardModel>, the as cast gives null and the
					// no-data branch runs.
					var lstDashboard = dictionary["DashboardModel"] as List<DashboardModel>;

					if (lstDashboard != null && lstDashboard.Count > 0)
					{
						svData.Visibility = ViewStates.Visible;

						// Only rows whose Type equals this one fixed value are charted, so rows of
						// any other Type in the same response are ignored by all three charts. The
						// day group keeps the order in which the rows arrived.
						var saleByDay = lstDashboard.Where((a) =>
						{
							return a.DataType == "Day" && a.Type == "Өрөөний дүн";
						}).ToList();

						// Sorted by the Month field, so months 3, 1 and 2 are drawn as 1, 2, 3.
						var saleByMonth = lstDashboard.Where((a) =>
						{
							return a.DataType == "Month" && a.Type == "Өрөөний дүн";
						}).OrderBy((a) => a.Month).ToList();

						// Sorted by DayOrder, not by the weekday label.
						var saleByWeekDay = lstDashboard.Where((a) =>
						{
							return a.DataType == "WeekDay" && a.Type == "Өрөөний дүн";
						}).OrderBy((a) => a.DayOrder).ToList();

						// An empty group is skipped, so its chart keeps what it showed before this
						// load.
						if (saleByDay != null && saleByDay.Count > 0)
							ChartUtils.DrawChart(barChartSaleByDay, ChartType.BarChart, "Amount",
								"Day", saleByDay, "Өдөр", "Борлуулалт", "",
								false, null, 0, false);

						if (saleByMonth != null && saleByMonth.Count > 0)
							ChartUtils.DrawChart(barChartSaleByMonth, ChartType.BarChart, "Amount",
								"Month", saleByMonth, "Сар", "Борлуулалт", "",
								false, null, 0, false);

						if (saleByWeekDay != null && saleByWeekDay.Count > 0)
							ChartUtils.DrawChart(barChartSaleByWeekDay, ChartType.BarChart, "Amount",
								"WeekDay", saleByWeekDay, "Гараг", "Борлуулалт", "",
								false, null, 0, false);
					}
					else
					{
						// Hides every chart together when the response has no rows.
						svData.Visibility = ViewStates.Gone;
						UserInterfaceUtils.ShowNotificationWarning(this, "Мэдээлэл олдсонгүй.", "Анхааруулга");
					}
				}
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(this, ex, "Алдаа");
			}
			finally
			{
				// Runs after both the success path and the error path, so the loading indicator is
				// closed on every path.
				UserInterfaceUtils.CloseLoading();
			}
		}
	}
}
