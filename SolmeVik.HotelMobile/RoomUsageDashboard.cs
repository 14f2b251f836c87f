/*
 * Shows room-usage dashboards: four bar charts of a Count value grouped by day, by month, by room
 * type and by weekday. InitControls binds the views, moves the filter panel into ecFilter and
 * wires btnFilter. Pressing btnFilter collapses the filter unless it is pinned, then calls
 * LoadData. LoadData calls GetRoomUsageDashboard with the date range and the optional location,
 * block and room ids; this screen has no floor filter. It then splits the DashboardModel rows by
 * DataType, one group per chart, and draws each non-empty group.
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
	[Activity(Label = "Өрөө ашиглалтын хяналт")]
	public class RoomUsageDashboard : BaseAppCompatActivity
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

		Com.Syncfusion.Charts.SfChart barChartRoomUsageByDay;
		Com.Syncfusion.Charts.SfChart barChartRoomUsageByMonth;
		Com.Syncfusion.Charts.SfChart barChartRoomUsageByType;
		Com.Syncfusion.Charts.SfChart barChartRoomUsageByWeekDay;

		List<DashboardModel> model { get; set; }

		public RoomUsageDashboard()
		{
			ActivityId = "RoomUsageDashboard";
			LayoutName = "room_usage_dashboard";
		}

		public override void InitControls()
		{
			base.InitControls();

			dateFilter = FindViewById<SmartDateView>(Resource.Id.cldFilterDate);

			llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
			llFilter = FindViewById<LinearLayout>(Resource.Id.llSearchCriteria);
			ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);

			barChartRoomUsageByDay = FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartRoomUsageByDay);
			barChartRoomUsageByMonth = FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartRoomUsageByMonth);
			barChartRoomUsageByType = FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartRoomUsageByType);
			barChartRoomUsageByWeekDay = FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartRoomUsageByWeekDay);
			svData = FindViewById<ScrollView>(Resource.Id.svData);

			cdeLocation = FindViewById<CodeEdit>(Resource.Id.cdeLocation);
			cdeBlock = FindViewById<CodeEdit>(Resource.Id.cdeBlock);
			cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
			btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);

			cdeLocation.SolmeVik.CodeEditId = "MobileLocation";
			cdeBlock.SolmeVik.CodeEditId = "MobileHotelBlock";
			cdeRoom.SolmeVik.CodeEditId = "MobileRoom";

			// Detaches the filter panel from llMain so it has no parent when ecFilter takes it as
			// content, because an Android view cannot have two parents.
			llMain.RemoveView(llFilter);
			llFilter.Visibility = ViewStates.Visible;

			ecFilter.SetContentLayout(llFilter);

			// Collapses the filter content unless it is pinned, then reloads using whatever filter
			// values are currently selected.
			btnFilter.Click += delegate (object a, EventArgs b) {
				ecFilter.llContent.Visibility = ecFilter.isPinned ? ViewStates.Visible : ViewStates.Gone;
				LoadData();
			};
		}

		protected async override void LoadData()
		{
			try
			{
				// Closed in the finally block, so the indicator is removed on success, on an empty
				// result and on error alike.
				UserInterfaceUtils.ShowLoading(this);

				using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
				{
					// Each filter that has no selection is sent as an empty string, and a selected
					// filter sends its PkId converted to text.
					var data = await businessLogic.GetRoomUsageDashboard(dateFilter.BeginDate, dateFilter.EndDate, 
					cdeLocation.GetPkId().HasValue ? cdeLocation.PkId.ToString() : "",
					cdeBlock.GetPkId().HasValue ? cdeBlock.PkId.ToString() : "", 
					cdeRoom.GetPkId().HasValue ? cdeRoom.PkId.ToString() : "");
					var dictionary = data;

					// A value of any other type becomes null through the as cast and falls into
					// the no-data branch.
					var lstDashboard = dictionary["DashboardModel"] as List<DashboardModel>;

					if (lstDashboard != null && lstDashboard.Count > 0)
					{
						svData.Visibility = ViewStates.Visible;

						// The Day, Month and RoomType groups keep the order in which the rows
						// arrived. Only the weekday group is re-sorted.
						var RoomUsageByDay = lstDashboard.Where((a) =>
						{
							return a.DataType == "Day";
						}).ToList();

						var RoomUsageByMonth = lstDashboard.Where((a) =>
						{
							return a.DataType == "Month";
						}).ToList();

						var RoomUsageByType = lstDashboard.Where((a) =>
						{
							return a.DataType == "RoomType";
						}).ToList();

						// Ordered by DayOrder rather than by the weekday label, so rows with
						// DayOrder 3, 1 and 2 are drawn as 1, 2, 3.
						var RoomUsageByWeekDay = lstDashboard.Where((a) =>
						{
							return a.DataType == "WeekDay";
						}).OrderBy((a) => a.DayOrder).ToList();

						// Every chart plots the Count field against its grouping field. An empty
						// group leaves its chart as it was before this load.
						if (RoomUsageByDay != null && RoomUsageByDay.Count > 0)
							ChartUtils.DrawChart(barChartRoomUsageByDay, ChartType.BarChart, "Count",
								"Day", RoomUsageByDay, "Өдөр", "Хувь", "",
								false, null, 0, false);

						if (RoomUsageByMonth != null && RoomUsageByMonth.Count > 0)
							ChartUtils.DrawChart(barChartRoomUsageByMonth, ChartType.BarChart, "Count",
								"Month", RoomUsageByMonth, "Сар", "Хувь", "",
								false, null, 0, false);

						if (RoomUsageByType != null && RoomUsageByType.Count > 0)
							ChartUtils.DrawChart(barChartRoomUsageByType, ChartType.BarChart, "Count",
								"RoomType", RoomUsageByType, "Өрөөний төрөл", "Хувь", "",
								false, null, 0, false);

						if (RoomUsageByWeekDay != null && RoomUsageByWeekDay.Count > 0)
							ChartUtils.DrawChart(barChartRoomUsageByWeekDay, ChartType.BarChart, "Count",
								"WeekDay", RoomUsageByWeekDay, "Гараг", "Хувь", "",
								false, null, 0, false);
					}
					else
					{
						// Hiding the scroll view hides all four charts at once when the response
						// has no rows.
						svData.Visibility = ViewStates.Gone;
						UserInterfaceUtils.ShowNotificationWarning(this, "Мэдээлэл олдсонгүй.", "Анхааруулга");
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are reported here and not rethrown, because nothing can await this async
				// void method.
				UserInterfaceUtils.ShowError(this, ex, "Алдаа");
			}
			finally
			{
				UserInterfaceUtils.CloseLoading();
			}
		}
	}
}
