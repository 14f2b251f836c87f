/*
 * Shows minibar sales for a date range as a total and three bar charts, optionally narrowed to one
 * location and one room. InitControls moves the filter form into a collapsible panel and makes the
 * filter button run LoadData. LoadData sends the dates and the optional location and room ids to
 * HotelMobileBusinessLogic and gets back a dictionary of three result lists. It charts sales per
 * item, per month and per room type. The flow matches the laundry dashboard and shares its layout.
 */
using Android.App;
using Android.Graphics;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Entity.Business;
using SolmeVik.HotelMobile.Entity.BusinessModel;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Минибар үйлчилгээний хяналт")]
    public class MinibarServiceDashboard : BaseAppCompatActivity
    {
        /// <summary>
        /// Supplies the BeginDate and EndDate sent with every request.
        /// </summary>
        SmartDateView dateFilter;
        private Android.Widget.LinearLayout llMain;
        private Android.Widget.LinearLayout llFilter;
        private SolmeVik.Droid.Controls.ExpandableControl ecFilter;
        SmartButton btnFilter;
        private CodeEdit cdeLocation;
        private CodeEdit cdeRoom;
        private List<ServiceDocumentListModel> models { get; set; }
        private Android.Widget.ScrollView svData;
        private Com.Syncfusion.Charts.SfChart barChartMinibar;
        private Com.Syncfusion.Charts.SfChart barChartMonth;
        private Com.Syncfusion.Charts.SfChart barChartRoomType;
        private SmartTextView txtTitle;
        private SmartTextView txtTotalAmount;

        public MinibarServiceDashboard()
        {
            ActivityId = "MinibarServiceDashboard";
            // The layout is shared with the laundry dashboard, so a change to its view ids affects
            // both screens.
            LayoutName = "minibar_service_dashboard";
        }

        public override void InitControls()
        {
            base.InitControls();

            this.dateFilter = this.FindViewById<SolmeVik.Droid.Controls.SmartDateView>(Resource.Id.dateFilter);
            this.llMain = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.llMain);
            this.llFilter = this.FindViewById<Android.Widget.LinearLayout>(Resource.Id.llFilter);
            this.ecFilter = this.FindViewById<SolmeVik.Droid.Controls.ExpandableControl>(Resource.Id.ecFilter);
            this.barChartMinibar
                = this.FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartMinibar);
            this.barChartMonth = this.FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartMonth);
            this.barChartRoomType = this.FindViewById<Com.Syncfusion.Charts.SfChart>(Resource.Id.barChartRoomType);
            this.svData = this.FindViewById<Android.Widget.ScrollView>(Resource.Id.svData);
            this.cdeLocation = this.FindViewById<CodeEdit>(Resource.Id.cdeLocation);
            this.cdeRoom = this.FindViewById<CodeEdit>(Resource.Id.cdeRoom);

            this.txtTitle = this.FindViewById<SmartTextView>(Resource.Id.txtTitle);
            this.txtTotalAmount = this.FindViewById<SmartTextView>(Resource.Id.txtTotalAmount);

            this.btnFilter = this.FindViewById<SmartButton>(Resource.Id.btnFilter);

            this.cdeLocation.SolmeVik.CodeEditId = "MobileLocation";
            this.cdeRoom.SolmeVik.CodeEditId = "MobileRoom";

            // The filter form leaves the main layout first, because an Android view can have only
            // one parent before the expandable control takes it as content.
            this.llMain.RemoveView(this.llFilter);

            this.llFilter.Visibility = Android.Views.ViewStates.Visible;
            this.ecFilter.SetContentLayout(this.llFilter);

            btnFilter.Click += (a, b) =>
            {
                // After a filter is applied the panel collapses unless it is pinned open, and then
                // the data reloads with the new filter values.
                ecFilter.llContent.Visibility = ecFilter.isPinned ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;

                LoadData();
            };
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    // When GetPkId has no value, nothing was picked, and an empty string is sent
                    // in place of that id.
                    var dict = await businessLogic.GetMinibarServiceDashboard(this.dateFilter.BeginDate,
                       this.dateFilter.EndDate,
                        this.cdeLocation.GetPkId().HasValue ? this.cdeLocation.PkId.ToString() : "",
                        this.cdeRoom.GetPkId().HasValue ? this.cdeRoom.PkId.ToString() : "");

                    // Results are looked up by type-name keys. The as casts give null when an
                    // entry has another type, and the checks below then skip that part.
                    var resultList = dict["ServiceDocumentListModel"] as List<ServiceDocumentListModel>;
                    var monthResultList = dict["DashboardModel"] as List<DashboardModel>;
                    var roomTypeResultList = dict["DashboardModel1"] as List<DashboardModel1>;

                    // Descending order by Amount puts the best-selling item first in the chart;
                    // null amounts sort to the end.
                    var list = resultList?.OrderByDescending(a => a.Amount).ToList();

                    if (resultList != null && resultList.Count > 0)
                    {
                        this.txtTitle.Text = "Нийт дүн : ";
                        // Sum over nullable amounts skips nulls and returns zero when none has a
                        // value, so .Value always has a value; amounts 12, null and 8 give 20,
                        // printed with two decimals.
                        this.txtTotalAmount.Text = resultList.Sum(a => a.Amount).Value.ToCurrencyString(2);

                        // The scroll area is made visible here on a non-empty result and is not
                        // hidden again by a later empty one.
                        this.svData.Visibility = Android.Views.ViewStates.Visible;
                        this.barChartMinibar.Visibility = Android.Views.ViewStates.Visible;
                        ChartUtils.DrawChart(this.barChartMinibar, ChartType.Bar, "Amount", "ItemName", list, "Бараа", "Борлуулалт",
                            "Type", false, null, 0, false);
                    }
                    else
                    {
                        // An empty or missing item list clears the total and hides only the item
                        // chart.
                        this.txtTitle.Text = "";
                        this.txtTotalAmount.Text = "";
                        this.barChartMinibar.Visibility = Android.Views.ViewStates.Gone;
                    }
                    // The month chart passes an empty string where the laundry dashboard passes
                    // "Type". Like the room-type chart, it is redrawn only when its list has rows
                    // and otherwise keeps the previous load's state.
                    if (monthResultList != null && monthResultList.Count > 0)
                    {
                        this.barChartMonth.Visibility = Android.Views.ViewStates.Visible;
                        ChartUtils.DrawChart(this.barChartMonth, ChartType.Bar, "Amount", "Month", monthResultList, "Сар", "Борлуулалт",
                     "", false, null, 0, false);
                    }
                    if (roomTypeResultList != null && roomTypeResultList.Count > 0)
                    {
                        this.barChartRoomType.Visibility = Android.Views.ViewStates.Visible;
                        ChartUtils.DrawChart(this.barChartRoomType, ChartType.Bar, "Amount", "Name", roomTypeResultList, "Өрөөний төрөл", "Борлуулалт",
                   "", false, null, 0, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the fetch or the charting is shown to the user, and finally then
                // closes the loading indicator in every case.
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
