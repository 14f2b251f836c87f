/*
 * Shows a guest dashboard with three charts: sales per country, guest count per country and guests
 * by gender, all drawn from one business-logic call. InitControls binds the views, moves the
 * filter panel into the expandable control and wires the filter button. Each press of that button
 * collapses the filter unless it is pinned, then calls LoadData. LoadData sends the date range and
 * the optional location, block, floor and room filters. It splits the returned DashboardModel rows
 * by DataType and hands each group to ChartUtils.DrawChart.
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
	[Activity(Label = "Зочдын хяналт/улс, хүйсээр/")]
	public class CountryAndGuestDashboard : BaseAppCompatActivity
	{
		SmartDateView dateFilter;

		LinearLayout llMain;
		LinearLayout llFilter;
		ExpandableControl ecFilter;
		SmartButton btnFilter;

		CodeEdit cdeLocation;
		CodeEdit cdeBlock;
		CodeEdit cdeFloor;
		CodeEdit cdeRoom;

		ScrollView svData;

		Com.Syncfusion.Charts.SfChart barChartSaleByCountry;
		Com.Syncfusion.Charts.SfChart barChartGuestByCountry;

		Com.Syncfusion.Charts.SfChart pieChartGender;

		List<DashboardModel> model { get; set; }

		public CountryAndGuestDashboard()
		{
			ActivityId = "CountryAndGuestDashboard";
			LayoutName = "country_and_guest_dashboard";
		}

		public override void InitControls()
		{
			base.InitControls();

			dateFilter = FindViewById<SmartDateView>(Resource.Id.cldFilterDate);

			llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
			llFilter = FindViewById<LinearLayout>(Resource.Id.llSearchCriteria);
			ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);

			barChartSaleByCountry = FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartSaleByCountry);
			barChartGuestByCountry = FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartGuestByCountry);

			pieChartGender = FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.pieChartGender);

			svData = FindViewById<ScrollView>(Resource.Id.svData);

			cdeLocation = FindViewById<CodeEdit>(Resource.Id.cdeLocation);
			cdeBlock = FindViewById<CodeEdit>(Resource.Id.cdeBlock);
			cdeFloor = FindViewById<CodeEdit>(Resource.Id.cdeFloor);
			cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
			btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);

			cdeLocation.SolmeVik.CodeEditId = "MobileLocation";
			cdeBlock.SolmeVik.CodeEditId = "MobileHotelBlock";
			cdeFloor.SolmeVik.CodeEditId = "";
			cdeRoom.SolmeVik.CodeEditId = "MobileRoom";

			// The filter panel is detached from llMain so that it has no parent when it is given
			// to ecFilter, because Android does not let a view that already has a parent be added
			// to another one.
			llMain.RemoveView(llFilter);
			llFilter.Visibility = ViewStates.Visible;

			ecFilter.SetContentLayout(llFilter);

			// Each tap hides the filter content unless the control is pinned, then reloads with
			// the current filter values. Changing a filter therefore shows nothing new until the
			// button is pressed.
			btnFilter.Click += delegate (object a, EventArgs b) {
				ecFilter.llContent.Visibility = ecFilter.isPinned ? ViewStates.Visible : ViewStates.Gone;
				LoadData();
			};
		}

		protected async override void LoadData()
		{
			try
			{
				// The loading indicator opened here is closed in the finally block, so it goes
				// away whether the request succeeds, finds nothing or throws.
				UserInterfaceUtils.ShowLoading(this);

				using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
				{
					// An unselected filter is sent as an empty string, and a selected one sends
					// its PkId as text.
					var data = await businessLogic.GetCountryAndGenderDashboard(dateFilter.BeginDate, dateFilter.EndDate, cdeLocation.GetPkId().HasValue ? cdeLocation.PkId.ToString() : "",
						cdeBlock.GetPkId().HasValue ? cdeBlock.PkId.ToString() : "",
						cdeFloor.GetPkId().HasValue ? cdeFloor.PkId.ToString() : "",
						cdeRoom.GetPkId().HasValue ? cdeRoom.PkId.ToString() : "");
					var dictionary = data;

					// If the entry is not a List<DashboardModel>, the as cast gives null and the
					// no-data branch runs.
					var lstDashboard = dictionary["DashboardModel"] as List<DashboardModel>;

					if (lstDashboard != null && lstDashboard.Count > 0)
					{
						svData.Visibility = ViewStates.Visible;

						// Sorted by Amount in descending order so the top-selling country comes
						// first. For example, amounts of 500, 1200 and 300 are drawn as 1200, 500,
						// 300.
						var countryByAmount = lstDashboard.Where((a) =>
						{
							return a.DataType == "SaleByCountries";
						}).OrderByDescending((a) => a.Amount).ToList();

						var countryByGuest = lstDashboard.Where((a) =>
						{
							return a.DataType == "GuestByCountries";
						}).OrderByDescending((a) => a.Qty).ToList();

						var genderByCount = lstDashboard.Where((a) =>
						{
							return a.DataType == "Gender";
						}).ToList();

						// A chart whose group is empty is not redrawn, so it keeps whatever it
						// showed before.
						if (countryByAmount != null && countryByAmount.Count > 0)
							ChartUtils.DrawChart(barChartSaleByCountry, ChartType.BarChart, "Amount",
								"CountryName", countryByAmount, "Улс", "Борлуулалт", "",
								false, null, 0, false);

						if (countryByGuest != null && countryByGuest.Count > 0)
							ChartUtils.DrawChart(barChartGuestByCountry, ChartType.BarChart, "Qty",
								"CountryName", countryByGuest, "Улс", "Тоо хэмжээ", "",
								false, null, 0, false);

						if (genderByCount != null && genderByCount.Count > 0)
							ChartUtils.DrawChart(pieChartGender, ChartType.PieChart, "Qty",
								"Gender", genderByCount, "", "", "Gender",
								false, null, 0, true);
					}
					else
					{
						svData.Visibility = ViewStates.Gone;
						UserInterfaceUtils.ShowNotificationWarning(this, "Мэдээлэл олдсонгүй.", "Анхааруулга");
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception from the request or from chart drawing is shown to the user
				// instead of being rethrown. This matters because an async void method has no
				// caller that could observe the exception.
				UserInterfaceUtils.ShowError(this, ex, "Алдаа");
			}
			finally
			{
				UserInterfaceUtils.CloseLoading();
			}
		}
	}
}
