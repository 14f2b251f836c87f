/*
 * Lists rooms with their room and housekeeping status, grouped by block, floor and room type. The
 * list can be filtered by hotel block and room status. InitControls moves the filter panel into an
 * expandable control, builds the columns and the three-level grouping, and wires the double-tap
 * and query handlers. LoadData runs once when the activity loads and again on each query button
 * click, using the two filters' PkIds. Double-tapping a room opens CheckinInfoActivity with that
 * room's PkId.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Support.V7.App;
using Android.OS;
using Android.Views;
using Syncfusion.SfDataGrid;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.Droid.Core;
using Android.Widget;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Өрөөний хяналт", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class RoomDashboardActivity : BaseAppCompatActivity
    {
        GridControl gridControl;
        /// <summary>
        /// The PkId values of these filters are the only query inputs.
        /// </summary>
        CodeEdit cdeRoomStatus, cdeBlock;

        public RoomDashboardActivity()
        {
            LayoutName = "roomdashboard";
            ActivityId = "RoomDashboardActivity";
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            LoadData();
        }

        public override void InitControls()
        {
            base.InitControls();

            var inner = FindViewById<LinearLayout>(Resource.Id.plnInner);
            var view = FindViewById<LinearLayout>(Resource.Id.linFilter);
            ExpandableControl expandableControl = FindViewById<ExpandableControl>(Resource.Id.expander);
            SmartButton btnQueryShow = FindViewById<SmartButton>(Resource.Id.btnQueryShow);

            cdeBlock = FindViewById<CodeEdit>(Resource.Id.cdeHotelBlock);
            cdeRoomStatus = FindViewById<CodeEdit>(Resource.Id.cdeRoomStatus);
            cdeBlock.SolmeVik.CodeEditId = "MobileHotelBlock";
            cdeRoomStatus.SolmeVik.CodeEditId = "MobileRoomStatus";
            cdeRoomStatus.SolmeVik.DisplayFormat = "{1}";
            // An Android view can have only one parent, so the filter panel must leave plnInner
            // before SetContentLayout adds it to the expander. Otherwise the add throws.
            inner.RemoveView(view);
            // The panel is set visible explicitly because it is now shown inside the expander.
            view.Visibility = ViewStates.Visible;
            expandableControl.SetContentLayout(view);

            gridControl = FindViewById<GridControl>(Resource.Id.gridControl);

            // These three columns use string names that must match the GroupColumnDescriptions
            // below. GroupMode Value groups rows by their raw cell value.
            GridUtils.AddColumn(gridControl, "HotelBlockName", "Блок", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader, GridFieldType.Text).GroupMode = Syncfusion.Data.DataReflectionMode.Value;
            GridUtils.AddColumn(gridControl, "HotelFloorName", "Давхар", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader, GridFieldType.Text).GroupMode = Syncfusion.Data.DataReflectionMode.Value;
            GridUtils.AddColumn(gridControl, "RoomTypeName", "Төрөл", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader, GridFieldType.Text).GroupMode = Syncfusion.Data.DataReflectionMode.Value;
            GridUtils.AddColumn(gridControl, nameof(RoomView.Id), "Өрөө", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader, GridFieldType.Text);
            GridUtils.AddColumn(gridControl, nameof(RoomView.RoomStatusName), "Өрөөний төлөв", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader, GridFieldType.Text);
            GridUtils.AddColumn(gridControl, nameof(RoomView.HouseKeepingStatusName), "Цэвэрлэгээний төлөв", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader, GridFieldType.Text);

            // The order the descriptions are added sets the nesting: floors inside each block,
            // then room types inside each floor.
            gridControl.GroupingMode = Syncfusion.SfDataGrid.GroupingMode.Multiple;
            gridControl.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "HotelBlockName" });
            gridControl.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "HotelFloorName" });
            gridControl.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "RoomTypeName" });

            gridControl.GridDoubleTapped += GridControl_GridDoubleTapped;
            btnQueryShow.Click += (s, e) =>
            {
                LoadData();
            };
        }

        private void GridControl_GridDoubleTapped(object sender, GridDoubleTappedEventArgs e)
        {
            try
            {
                // If the selected item is not a RoomView, for example when nothing is selected,
                // row is null. The PkId access then throws and the error is shown through the
                // catch below.
                var row = gridControl.SelectedItem as RoomView;
                var keyValues = new Dictionary<string, object>();
                // The room key is passed to CheckinInfoActivity under the name RoomPkId.
                keyValues.Add("RoomPkId", row.PkId);
                ActivityUtils.StartActivity<CheckinInfoActivity>(this, keyValues);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
                {
                    // Both PkIds are passed as they are, so an empty filter is handled by
                    // GetRoomDashboard.
                    var rooms = await businessLogic.GetRoomDashboard(cdeBlock.PkId, cdeRoomStatus.PkId);
                    gridControl.ItemsSource = rooms;
                }
                // The view is refreshed after binding so grouping and display reflect the new
                // source.
                gridControl.View.Refresh();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // This closes the loading indicator whether the fetch succeeds or fails.
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
