/*
 * Shows sales split by room, block, floor and room type for a date range and up to five optional
 * lookup filters. InitControls binds the views, points each lookup at its code list and moves the
 * filter panel into the expandable control. The filter button then collapses that panel unless it
 * is pinned, and calls LoadData. LoadData awaits one query and takes the single DashboardModel
 * list from the result. It splits that list by DataType into four subsets, one per chart, keeping
 * only rows whose Type equals one fixed value. When the list is empty or absent, the scroll area
 * is hidden and a warning appears instead.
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
    [Activity(Label = "Борлуулалтын хяналт/Өрөөгөөр/")]
    public class SaleByRoomDashboard : BaseAppCompatActivity
    {
        private SmartDateView dateFilter;
        private LinearLayout llMain, llFilter;
        private ExpandableControl ecFilter;
        private SmartButton btnFilter;
        /// <summary>
        /// Each lookup's selected PkId becomes one query filter. The declaration order here differs
        /// from the argument order used in LoadData.
        /// </summary>
        private CodeEdit cdeLocation, cdeBlock, cdeFloor, cdeRoom, cdeRoomType;
        private ScrollView svData;

        private SfChart barChartByRoom, barChartByBlock, barChartByFloor, barChartByRoomType;

        private List<Entity.BusinessModel.DashboardModel> model { get; set; }

        public SaleByRoomDashboard()
        {
            ActivityId = "SaleByRoomDashboard";
            LayoutName = "sale_by_room_dashboard";
        }

        public override void InitControls()
        {
            base.InitControls();

            dateFilter = FindViewById<SmartDateView>(Resource.Id.dateFilter);
            llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
            llFilter = FindViewById<LinearLayout>(Resource.Id.llFilter);
            ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);

            barChartByRoom = FindViewById<SfChart>(Resource.Id.barChartByRoom);
            barChartByBlock = FindViewById<SfChart>(Resource.Id.barChartByBlock);
            barChartByFloor = FindViewById<SfChart>(Resource.Id.barChartByFloor);
            barChartByRoomType = FindViewById<SfChart>(Resource.Id.barChartByRoomType);
            svData = FindViewById<ScrollView>(Resource.Id.svData);

            cdeLocation = FindViewById<CodeEdit>(Resource.Id.cdeLocation);
            cdeBlock = FindViewById<CodeEdit>(Resource.Id.cdeBlock);
            cdeFloor = FindViewById<CodeEdit>(Resource.Id.cdeFloor);
            cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
            cdeRoomType = FindViewById<CodeEdit>(Resource.Id.cdeRoomType);
            btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);

            // These ids select the lookup list behind each CodeEdit; a wrong id would offer codes
            // that do not match the filter position they are sent in.
            cdeLocation.SolmeVik.CodeEditId = "MobileLocation";
            cdeBlock.SolmeVik.CodeEditId = "MobileHotelBlock";
            cdeFloor.SolmeVik.CodeEditId = "MobileHotelFloor";
            cdeRoom.SolmeVik.CodeEditId = "MobileRoom";
            cdeRoomType.SolmeVik.CodeEditId = "MobileRoomType";

            // llFilter has to leave llMain before it is given to ecFilter, because an Android view
            // can have only one parent.
            llMain.RemoveView(llFilter);
            llFilter.Visibility = ViewStates.Visible;
            ecFilter.SetContentLayout(llFilter);


            // Each press hides the filter content unless ecFilter is pinned, then reloads with
            // whatever the lookups and dates hold at that moment.
            btnFilter.Click += (a, b) =>
            {
                ecFilter.llContent.Visibility = ecFilter.isPinned ? ViewStates.Visible : ViewStates.Gone;

                LoadData();
            };
        }

        /// <summary>
        /// This method is async void, so the click handler does not wait for it; errors are handled
        /// only by the catch below, and finally closes the loading indicator on every path.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
                {
                    // After the dates come five positional strings: location, block, floor, room
                    // type, then room. Room type comes before room even though the fields are
                    // declared the other way round, so swapping them would send each id to the
                    // wrong filter. An unset lookup sends "".
                    var dtDashboard = await businessLogic.GetSaleByRoomDashboard(dateFilter.BeginDate
                        , dateFilter.EndDate
                        , cdeLocation.GetPkId().HasValue ? cdeLocation.PkId.ToString() : ""
                        , cdeBlock.GetPkId().HasValue ? cdeBlock.PkId.ToString() : ""
                        , cdeFloor.GetPkId().HasValue ? cdeFloor.PkId.ToString() : ""
                        , cdeRoomType.GetPkId().HasValue ? cdeRoomType.PkId.ToString() : ""
                        , cdeRoom.GetPkId().HasValue ? cdeRoom.PkId.ToString() : "");

                    // The `as` cast gives null for a value of another type, and the check below
                    // handles that like an empty result.
                    var dashModel = dtDashboard["DashboardModel"] as List<Entity.BusinessModel.DashboardModel>;

                    if (dashModel != null && dashModel.Count > 0)
                    {
                        // The scroll area is made visible before any chart is drawn; only the else
                        // branch hides it again.
                        svData.Visibility = ViewStates.Visible;

                        // A row lands in a subset only when both DataType and the fixed Type
                        // string match exactly. For example, a row with DataType "Block" and that
                        // Type goes only to blockModel, while a "Block" row with any other Type
                        // appears in no chart. Where followed by ToList never returns null, so
                        // only Count decides below.
                        var roomModel = dashModel.Where(a => a.DataType == "Room" && a.Type == "Өрөөний дүн").ToList();
                        var blockModel = dashModel.Where(a => a.DataType == "Block" && a.Type == "Өрөөний дүн").ToList();
                        var floorModel = dashModel.Where(a => a.DataType == "Floor" && a.Type == "Өрөөний дүн").ToList();
                        var roomTypeModel = dashModel.Where(a => a.DataType == "RoomType" && a.Type == "Өрөөний дүн").ToList();


                        // All four calls pass the same Amount and Id property names and differ
                        // only in the subset and the axis title.
                        if (roomModel != null && roomModel.Count > 0)
                        {
                            ChartUtils.DrawChart(barChartByRoom,
                                    ChartType.MixedBarChart,
                                    "Amount",
                                    "Id",
                                    roomModel,
                                    primaryTitle: "Өрөө",
                                    secondaryTitle: "Борлуулалт");
                        }
                        if (blockModel != null && blockModel.Count > 0)
                        {
                            ChartUtils.DrawChart(barChartByBlock,
                                   ChartType.MixedBarChart,
                                   "Amount",
                                   "Id",
                                   blockModel,
                                   primaryTitle: "Блок",
                                   secondaryTitle: "Борлуулалт");
                        }
                        if (floorModel != null && floorModel.Count > 0)
                        {
                            ChartUtils.DrawChart(barChartByFloor,
                                   ChartType.MixedBarChart,
                                   "Amount",
                                   "Id",
                                   floorModel,
                                   primaryTitle: "Давхар",
                                   secondaryTitle: "Борлуулалт");
                        }
                        if (roomTypeModel != null && roomTypeModel.Count > 0)
                        {
                            ChartUtils.DrawChart(barChartByRoomType,
                                   ChartType.MixedBarChart,
                                   "Amount",
                                   "Id",
                                   roomTypeModel,
                                   primaryTitle: "Өрөөний төрөл",
                                   secondaryTitle: "Борлуулалт");
                        }
                    }
                    else
                    {
                        // An empty or absent list hides the whole scroll area and shows a warning,
                        // unlike RoomServiceDashboard, which hides only one chart.
                        svData.Visibility = ViewStates.Gone;
                        UserInterfaceUtils.ShowNotificationWarning(this, "Мэдээлэл олдсонгүй.", "Анхааруулга");
                    }
                }
            }
            catch (Exception ex)
            {
                // The query, the result lookup and every chart call share this one handler.
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
