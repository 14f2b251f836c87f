/*
 * Shows a grid of housekeeping records for a date range, which the user can narrow by a room and a
 * user chosen in lookup fields. InitControls finds the filter views, stores them in fields and
 * makes the select button call LoadData. LoadData reads those fields, fetches the rows and assigns
 * them to GridControl. InitGridColumns defines the columns, groups the rows by RoomId and hooks a
 * handler that sizes each row. LoadData depends on InitControls having assigned dteFilter, cdeRoom
 * and cdeUser first.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.Entity.BusinessModel;
using SolmeVik.FENVOTRO.Application;
using System.Collections.Generic;
using SolmeVik.Droid.Controls;
using Syncfusion.SfDataGrid;

namespace SolmeVik.HotelMobile
{
    [Android.App.Activity(Label = "Цэвэрлэгээний жагсаалт")]
    public class HouseKeepingListActivity : BaseDocumentListActivity
    {
        private SolmeVik.Droid.Controls.SmartDateView dteFilter;
        private CodeEdit cdeRoom;
        private CodeEdit cdeUser;

        public HouseKeepingListActivity()
        {
            // The layout named here must supply every view id looked up in InitControls;
            // FindViewById returns null for a missing id, and the member accesses that follow
            // would then throw.
            LayoutName = "house_keeping_list";
            ActivityId = "HouseKeepingList";
        }

        public override void InitControls()
        {
            base.InitControls();

            LinearLayout root = FindViewById<LinearLayout>(Resource.Id.llRoot);
            LinearLayout List = FindViewById<LinearLayout>(Resource.Id.llList);
            ExpandableControl ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);
            SmartButton btnSelect = FindViewById<SmartButton>(Resource.Id.btnSelect);

            cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
            cdeUser = FindViewById<CodeEdit>(Resource.Id.cdeUser);
            dteFilter = FindViewById<SolmeVik.Droid.Controls.SmartDateView>(Resource.Id.dftRange);

            // CodeEditId picks the lookup each CodeEdit uses, and LoadData passes their PkId
            // values as the room and user filters.
            cdeRoom.CodeEditId = "MobileRoom";
            cdeUser.CodeEditId = "MobileUser";

            // The list is detached from root before being handed to ecFilter, because an Android
            // view can have only one parent and adding a view that is still attached elsewhere
            // throws.
            root.RemoveView(List);
            List.Visibility = Android.Views.ViewStates.Visible;
            ecFilter.SetContentLayout(List);

            btnSelect.Click += delegate
            {
                // After a selection the filter panel collapses to Gone, unless it is pinned, so
                // the grid gets the screen space. The data is then reloaded with the current
                // filter values.
                ecFilter.llContent.Visibility = ecFilter.isPinned ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;

                LoadData();
            };
        }


        protected override FENVOTRO.BusinessLogic.Interfaces.IDocumentBusinessLogic GetBusinessLogic()
        {
            return new HotelMobile.BusinessLogic.DocumentBusinessLogic();
        }

        protected override async void LoadData()
        {
            try
            {
                // Because LoadData is async void, exceptions cannot reach a caller, so this
                // try/catch is their only handler. The finally block closes the loading indicator
                // whether the fetch succeeds or fails.
                SolmeVik.Droid.Controls.UserInterfaceUtils.ShowLoading(this);

                // The business logic object is disposed when the using block ends, which happens
                // after the awaited query has returned its rows.
                using (SolmeVik.HotelMobile.BusinessLogic.HotelMobileBusinessLogic businessLogic = new HotelMobile.BusinessLogic.HotelMobileBusinessLogic())
                {
                    GridControl.ItemsSource = await businessLogic.GetHouseKeepingInfo(dteFilter.BeginDate, dteFilter.EndDate, cdeRoom.PkId, cdeUser.PkId);
                }
                GridControl.View.Refresh();
            }
            catch (Exception ex)
            {
                SolmeVik.Droid.Controls.UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        protected override void InitGridColumns()
        {
            GridUtils.AddColumn(GridControl, "RoomId", "Өрөө", false, ColumnSizer.Auto);
            GridUtils.AddColumn(GridControl, "CurrentHouseKeepingStatus", "Төлөв", true, ColumnSizer.Auto);
            // HH gives a 24-hour clock, so an afternoon time shows as 14:30:00 rather than
            // 02:30:00.
            GridUtils.AddColumn(GridControl, "BeginDate", "Эхэлсэн огноо", true, ColumnSizer.Auto, GridFieldType.DateTime).Format = "yyyy/MM/dd HH:mm:ss";
            GridUtils.AddColumn(GridControl, "EndDate", "Дууссан огноо", true, ColumnSizer.Auto, GridFieldType.DateTime).Format = "yyyy/MM/dd HH:mm:ss";
            // Star sizing lets this column take the width left over by the Auto columns, and
            // MinimumWidth keeps it at 130 or more on narrow screens.
            GridColumn modifiedByColumn = GridUtils.AddColumn(GridControl, "ModifiedBy", "Цэвэрлэсэн ажилтан", true, ColumnSizer.Star);
            modifiedByColumn.MinimumWidth = 130;

            GridControl.HeaderRowHeight = 50;
            GridControl.GroupingMode = GroupingMode.Single;
            // Each group caption shows the key and its row count, so a room with three records
            // reads "<room> : 3".
            GridControl.GroupCaptionTextFormat = "{Key} : {ItemsCount}";
            GridControl.AllowGroupExpandCollapse = true;

            // Grouping by RoomId gathers each room's records under one caption that can be
            // expanded or collapsed.
            GridControl.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "RoomId" });

            GridControl.QueryRowHeight += GridControl_QueryRowHeight;
        }

        private void GridControl_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
        {
            // Row index 0 is skipped and keeps the grid's default height, while every other row
            // gets a measured height.
            if (e.RowIndex != 0)
            {
                var Options = new GridRowSizingOptions();
                // ModifiedBy is left out of the measurement, so the other columns decide the row
                // height.
                Options.ExcludeColumns.Add("ModifiedBy");

                e.Height = GridControl.GetRowHeight(e.RowIndex, Options);
                // Setting Handled tells the grid to use the computed height instead of its
                // default.
                e.Handled = true;
            }
        }
    }
}
