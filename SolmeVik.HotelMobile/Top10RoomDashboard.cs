/*
 * Shows the top-selling rooms for a date range and an optional location, ranked once by amount and
 * once by quantity. InitControls binds the views, sets the two fixed headings and moves the filter
 * panel into the expandable control. The filter button collapses that panel unless it is pinned,
 * then calls LoadData. LoadData awaits one query and splits the DashboardModel list by DataType
 * into an amount subset and a quantity subset. For each subset it writes the Id of the first row
 * into a text view and draws the subset as a bar chart.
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
    [Activity(Label = "Өрөөний хяналт/TOP10/")]
    public class Top10RoomDashboard : BaseAppCompatActivity
    {
        private SmartDateView dateFilter;
        private LinearLayout llMain, llFilter;
        private ExpandableControl ecFilter;
        private SmartButton btnFilter;
        /// <summary>
        /// Location is the only lookup here, so the query takes just the dates and this one id.
        /// </summary>
        private CodeEdit cdeLocation;
        private ScrollView svData;

        private SfChart barChartTop10ByAmt, barChartTop10ByQty;
        private SmartTextView txtTitleByAmt, txtTopRoomByAmount,
                                        txtTitleByQty, txtTopRoomByQty;

        private List<Entity.BusinessModel.DashboardModel> model { get; set; }

        public Top10RoomDashboard()
        {
            ActivityId = "Top10RoomDashboard";
            LayoutName = "sale_top10_dashboard";

        }

        public override void InitControls()
        {
            base.InitControls();

            dateFilter = FindViewById<SmartDateView>(Resource.Id.dateFilter);
            llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
            llFilter = FindViewById<LinearLayout>(Resource.Id.llFilter);
            ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);
            barChartTop10ByAmt = FindViewById<SfChart>(Resource.Id.barChartTop10ByAmt);
            barChartTop10ByQty = FindViewById<SfChart>(Resource.Id.barChartTop10ByQty);

            txtTitleByAmt = FindViewById<SmartTextView>(Resource.Id.txtTitleByAmt);
            txtTopRoomByAmount = FindViewById<SmartTextView>(Resource.Id.txtTopRoomByAmount);

            txtTitleByQty = FindViewById<SmartTextView>(Resource.Id.txtTitleByQty);
            txtTopRoomByQty = FindViewById<SmartTextView>(Resource.Id.txtTopRoomByQty);
            svData = FindViewById<ScrollView>(Resource.Id.svData);

            cdeLocation = FindViewById<CodeEdit>(Resource.Id.cdeLocation);
            btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);

            cdeLocation.SolmeVik.CodeEditId = "MobileLocation";

            // The headings are set once here; LoadData only writes the room ids beneath them.
            txtTitleByAmt.Text = "Хамгийн их дүнгээр борлуулагдсан өрөө";
            txtTitleByQty.Text = "Хамгийн их тоогоор борлуулагдсан өрөө";

            // The panel is detached from llMain first, because an Android view can belong to only
            // one parent when ecFilter takes it as content.
            llMain.RemoveView(llFilter);
            llFilter.Visibility = ViewStates.Visible;
            ecFilter.SetContentLayout(llFilter);


            // Pressing the button collapses the filter content unless ecFilter is pinned, then
            // reloads with the current date range and location.
            btnFilter.Click += (a, b) =>
            {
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
                    // When no location is chosen, an empty string is sent; otherwise the PkId goes
                    // as text, for example "5".
                    var dtDashboard = await businessLogic.GetTop10Dashboard(
                            dateFilter.BeginDate,
                            dateFilter.EndDate,
                            cdeLocation.GetPkId().HasValue ? cdeLocation.PkId.ToString() : "");

                    var dashModel = dtDashboard["DashboardModel"] as List<Entity.BusinessModel.DashboardModel>;

                    if (dashModel != null && dashModel.Count > 0)
                    {
                        svData.Visibility = ViewStates.Visible;

                        // Only rows whose DataType is exactly "Amount" or exactly "Qty" reach a
                        // chart; any other rows are ignored.
                        var modelByAmount = dashModel.Where(a => a.DataType == "Amount").ToList();
                        var modelByQty = dashModel.Where(a => a.DataType == "Qty").ToList();

                        if (modelByAmount != null && modelByAmount.Count > 0)
                        {
                            // The label shows the first row in the order the query returned it. No
                            // sorting happens here, so the label names the top room only if the
                            // result is already ordered. Count is above zero, so top1 is not null.
                            var top1 = modelByAmount.Take(1).FirstOrDefault();
                            txtTopRoomByAmount.Text = top1.Id;

                            // The amount chart uses Amount as its value property and Id for each
                            // bar.
                            ChartUtils.DrawChart(barChartTop10ByAmt,
                                    ChartType.MixedBarChart,
                                    "Amount",
                                    "Id",
                                    modelByAmount,
                                    primaryTitle: "Өрөө",
                                    secondaryTitle: "Борлуулалт");
                        }

                        if (modelByQty != null && modelByQty.Count > 0)
                        {
                            var top1 = modelByQty.Take(1).FirstOrDefault();
                            txtTopRoomByQty.Text = top1.Id;

                            // The quantity chart passes "Qty" as its value property instead of
                            // "Amount"; the other arguments match the amount chart.
                            ChartUtils.DrawChart(barChartTop10ByQty,
                                    ChartType.MixedBarChart,
                                    "Qty",
                                    "Id",
                                    modelByQty,
                                    primaryTitle: "Өрөө",
                                    secondaryTitle: "Борлуулалт");
                        }
                    }
                    else
                    {
                        // With no rows, the scroll area is hidden and a warning appears; the
                        // headings and any earlier room ids are left as they are.
                        svData.Visibility = ViewStates.Gone;
                        UserInterfaceUtils.ShowNotificationWarning(this, "Мэдээлэл олдсонгүй.", "Анхааруулга");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the query, the result lookup or the chart drawing is shown in
                // one error dialog, and finally then closes the loading indicator.
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
