/*
 * Shows a room service sales dashboard for a chosen date range, optionally narrowed to one
 * location and one room. InitControls binds the layout's views, points each lookup at its code
 * list and moves the filter panel into the expandable control. Each press of the filter button
 * then calls LoadData. LoadData awaits one query, pulls three typed lists out of the result by
 * key, and fills a total plus up to three bar charts, drawing each chart only when its own list
 * has rows. The loading indicator opens before the query and closes in finally on every path.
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
using Android.Support.V7.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using Com.Syncfusion.Charts;
using SolmeVik.FENVOTRO.Utils;
using Com.Syncfusion.Sfdatagrid;
using SolmeVik.HotelMobile.BusinessLogic;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Өрөөний үйлчилгээний хяналт")]
    public class RoomServiceDashboard : BaseAppCompatActivity
    {
        private SmartDateView dateFilter;
        private LinearLayout llMain, llFilter;
        private ExpandableControl ecFilter;
        private SmartButton btnFilter;
        private CodeEdit cdeLocation, cdeRoom;
        private ScrollView svData;
        private SfChart barChartMinibar, barChartMonth, barChartRoomType;
        private SmartTextView txtTitle, txtTotalAmount;

        private List<Entity.Business.ServiceDocumentListModel> models { get; set; }

        /// <summary>
        /// LayoutName names the layout that must contain every view id looked up in InitControls; a
        /// missing id makes FindViewById return null, and the member accesses later in InitControls
        /// then fail.
        /// </summary>
        public RoomServiceDashboard()
        {
            ActivityId = "RoomServiceDashboard";
            LayoutName = "minibar_service_dashboard";
        }

        public override void InitControls()
        {
            base.InitControls();

            dateFilter = FindViewById<SmartDateView>(Resource.Id.dateFilter);
            llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
            llFilter = FindViewById<LinearLayout>(Resource.Id.llFilter);
            ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);

            barChartMinibar = FindViewById<SfChart>(Resource.Id.barChartMinibar);
            barChartMonth = FindViewById<SfChart>(Resource.Id.barChartMonth);
            barChartRoomType = FindViewById<SfChart>(Resource.Id.barChartRoomType);
            svData = FindViewById<ScrollView>(Resource.Id.svData);

            cdeLocation = FindViewById<CodeEdit>(Resource.Id.cdeLocation);
            cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
            txtTitle = FindViewById<SmartTextView>(Resource.Id.txtTitle);
            txtTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtTotalAmount);
            btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);

            // The CodeEditId strings choose which lookup list each CodeEdit serves, and the PkId
            // picked in each one becomes a query filter in LoadData.
            cdeLocation.SolmeVik.CodeEditId = "MobileLocation";
            cdeRoom.SolmeVik.CodeEditId = "MobileRoom";

            // llFilter is detached from llMain before SetContentLayout, because an Android view
            // can have only one parent at a time.
            llMain.RemoveView(llFilter);
            // Set explicitly so the panel shows once it sits inside ecFilter, whatever visibility
            // the layout file gave it.
            llFilter.Visibility = ViewStates.Visible;
            ecFilter.SetContentLayout(llFilter);


            // Each press collapses the filter content unless the control is pinned, then reloads
            // using the current filter values.
            btnFilter.Click += (a, b) =>
            {
                ecFilter.llContent.Visibility = ecFilter.isPinned ? ViewStates.Visible : ViewStates.Gone;

                LoadData();
            };
        }

        /// <summary>
        /// Being async void, this returns to the click handler at the first await, so the catch
        /// below is the only place where failures from the query or the chart drawing are handled.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
                {
                    // An unset lookup is sent as an empty string, otherwise its PkId as text; for
                    // example, location 5 with no room sends "5" and "".
                    var dtDashboard = await businessLogic.GetRoomServiceDashboard(dateFilter.BeginDate
                        , dateFilter.EndDate
                        , cdeLocation.GetPkId().HasValue ? cdeLocation.PkId.ToString() : ""
                        , cdeRoom.GetPkId().HasValue ? cdeRoom.PkId.ToString() : "");

                    // Each `as` cast yields null when the stored value is not a list of the
                    // expected type, and the checks below treat null the same as an empty list.
                    var serDataModel = dtDashboard["ServiceDocumentListModel"] as List<Entity.Business.ServiceDocumentListModel>;
                    var dashModel = dtDashboard["DashboardModel"] as List<Entity.BusinessModel.DashboardModel>;
                    var dashModel1 = dtDashboard["DashboardModel1"] as List<Entity.BusinessModel.DashboardModel1>;

                    //дүнгээр эрэмбэлэлт
                    var dataServModel = serDataModel?.OrderByDescending(a => a.Amount).ToList();

                    if (serDataModel != null && serDataModel.Count > 0)
                    {
                        txtTitle.Text = "Нийт дүн : ";
                        // Sum over the nullable Amount skips nulls and returns 0 rather than null
                        // when every entry is null, so .Value always has a value; for example,
                        // 120, null and 80 total 200 before ToCurrencyString formats it.
                        txtTotalAmount.Text = serDataModel.Sum(a => a.Amount).Value.ToCurrencyString(2);
                        svData.Visibility = ViewStates.Visible;
                        barChartMinibar.Visibility = ViewStates.Visible;

                        //Миниbar цуврал тайлан
                        ChartUtils.DrawChart(barChartMinibar,
                                ChartType.MixedBarChart,
                                "Amount",
                                "ItemName",
                                dataServModel,
                                "Үйлчилгээ",
                                "Борлуулалт",
                                seriesName: "Type");
                    }
                    else
                    {
                        // With no service rows, the total is cleared and only the service chart is
                        // hidden.
                        txtTitle.Text = "";
                        txtTotalAmount.Text = "";
                        barChartMinibar.Visibility = ViewStates.Gone;
                    }
                    // The month chart and the room type chart each depend only on their own list,
                    // not on whether service rows came back.
                    if (dashModel != null && dashModel.Count > 0)
                    {
                        barChartMonth.Visibility = ViewStates.Visible;
                        //сараар борлуулалт
                        ChartUtils.DrawChart(barChartMonth,
                                    ChartType.MixedBarChart,
                                    "Amount",
                                    "Month",
                                    dashModel,
                                    primaryTitle: "Сар",
                                    secondaryTitle: "Борлуулалт",
                                    seriesName: "Type");
                    }
                    if (dashModel1 != null && dashModel1.Count > 0)
                    {
                        barChartRoomType.Visibility = ViewStates.Visible;
                        //өрөөний төрөлоор борлуулалт
                        ChartUtils.DrawChart(barChartRoomType,
                                    ChartType.MixedBarChart,
                                    "Amount",
                                    "Name",
                                    dashModel1,
                                    primaryTitle: "Өрөөний төрөл",
                                    secondaryTitle: "Борлуулалт");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the query, the result lookups or the chart drawing ends up in
                // one error dialog.
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
