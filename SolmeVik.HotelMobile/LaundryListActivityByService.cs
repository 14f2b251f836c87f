/*
 * Lists service documents for a date range, filtered by a room and by a service from a lookup
 * restricted by a type criteria, and totals the numeric columns. InitControls binds the filter
 * views and wires the select button to LoadData. LoadData passes the date range and the two lookup
 * PkId values to the business logic and shows the result in GridControl. InitGridColumns runs the
 * base grid setup first and then adds the columns. It also groups the rows by DocumentNumber, adds
 * a summary row of sums and hooks a row-height handler. The filter fields are assigned in
 * InitControls and read in LoadData.
 */
using System;
using Android.App;
using Android.Widget;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.Entity.Business;
using System.Collections.Generic;
using SolmeVik.Droid.Controls;
using Syncfusion.SfDataGrid;

namespace SolmeVik.HotelMobile
{
    [Android.App.Activity(Label = "Угаалгын үйлчилгээний жагсаалт")]
    public class LaundryListActivityByService : BaseDocumentListActivity
    {
        private SolmeVik.Droid.Controls.SmartDateView dteFilter;
        private CodeEdit cdeRoom;
        private CodeEdit cdeService;

        public LaundryListActivityByService()
        {
            // Every view id looked up in InitControls must exist in this layout; otherwise
            // FindViewById yields null and the next member access throws.
            LayoutName = "laundry_document_list";
            ActivityId = "LaundryListByService";
        }

        public override void InitControls()
        {
            base.InitControls();

            LinearLayout root = FindViewById<LinearLayout>(Resource.Id.llRoot);
            LinearLayout List = FindViewById<LinearLayout>(Resource.Id.llList);
            ExpandableControl ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);
            SmartButton btnSelect = FindViewById<SmartButton>(Resource.Id.btnSelect);

            cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
            cdeService = FindViewById<CodeEdit>(Resource.Id.cdeService);
            dteFilter = FindViewById<SolmeVik.Droid.Controls.SmartDateView>(Resource.Id.dftRange);

            cdeRoom.CodeEditId = "MobileRoom";
            cdeService.CodeEditId = "MobileHotelService";
            // Criteria narrows the service lookup to rows whose HotelServiceTypePkId equals 1, so
            // only services of that type can be picked as the filter.
            cdeService.Criteria = "HotelServiceTypePkId = 1";

            // The list leaves root before ecFilter takes it as content, since an Android view may
            // not have two parents.
            root.RemoveView(List);
            List.Visibility = Android.Views.ViewStates.Visible;
            ecFilter.SetContentLayout(List);

            btnSelect.Click += delegate
            {
                // Unless the filter panel is pinned, it collapses after a selection, and then the
                // grid is reloaded with the chosen filters.
                ecFilter.llContent.Visibility = ecFilter.isPinned ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                LoadData();
            };
        }

        protected override FENVOTRO.BusinessLogic.Interfaces.IDocumentBusinessLogic GetBusinessLogic()
        {
            return new HotelMobile.BusinessLogic.DocumentBusinessLogic();
        }

        /// <summary>
        /// As an async void method, LoadData cannot pass exceptions to a caller, so the catch below
        /// handles every failure. The finally block always closes the loading indicator.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                SolmeVik.Droid.Controls.UserInterfaceUtils.ShowLoading(this);

                // Disposal of the business logic happens only after the awaited query completes,
                // because the await sits inside the using block.
                using (SolmeVik.HotelMobile.BusinessLogic.HotelMobileBusinessLogic businessLogic = new HotelMobile.BusinessLogic.HotelMobileBusinessLogic())
                {
                    GridControl.ItemsSource = await businessLogic.GetLaundryListMobileByService(dteFilter.BeginDate, dteFilter.EndDate, cdeRoom.PkId, cdeService.PkId);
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
            // Base grid setup runs first, and the columns, grouping and summary below are added on
            // top of it.
            base.InitGridColumns();

            GridUtils.AddColumn(GridControl, "DocumentNumber", "Баримтын дугаарлалт", false, ColumnSizer.Auto);
            GridUtils.AddColumn(GridControl, "RoomId", "Өрөө", true, ColumnSizer.Auto);
            // The Star column absorbs the width the Auto columns leave and never shrinks below
            // 100.
            GridColumn hotelServiceColumn = GridUtils.AddColumn(GridControl, "HotelServiceName", "Үйлчилгээ", true, ColumnSizer.Star);
            hotelServiceColumn.MinimumWidth = 100;
            GridUtils.AddColumn(GridControl, "Qty", "Тоо", true, ColumnSizer.Auto, GridFieldType.Numeric);
            GridUtils.AddColumn(GridControl, "Price", "Үнэ", true, ColumnSizer.Auto, GridFieldType.Numeric);
            GridUtils.AddColumn(GridControl, "Amount", "Дүн", true, ColumnSizer.Auto, GridFieldType.Numeric);

            GridControl.GroupingMode = GroupingMode.Single;
            GridControl.GroupCaptionTextFormat = "{Key} : {ItemsCount}";
            GridControl.AllowGroupExpandCollapse = true;

            // Grouping by DocumentNumber gathers a document's lines under one caption, so a
            // document with four lines shows "<number> : 4".
            GridControl.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "DocumentNumber" });

            GridControl.QueryRowHeight += GridControl_QueryRowHeight;

            // One table summary row holds sums for Qty, Price and Amount. With ShowSummaryInRow
            // false, each value is placed in its own column's cell rather than as a single text
            // across the row.
            GridTableSummaryRow gridSummaryRow = new GridTableSummaryRow();
            gridSummaryRow.Title = "Нийт: ";
            gridSummaryRow.ShowSummaryInRow = false;
            gridSummaryRow.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn
            {
                Name = "Qty",
                MappingName = "Qty",
                Format = "{Sum:##,##0.##}",
                SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
                SummaryMode = Syncfusion.Data.DataReflectionMode.AllRecords
            });
            gridSummaryRow.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn
            {
                Name = "Price",
                MappingName = "Price",
                Format = "{Sum:##,##0.##}",
                SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
                SummaryMode = Syncfusion.Data.DataReflectionMode.AllRecords
            });
            gridSummaryRow.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn
            {
                Name = "Amount",
                MappingName = "Amount",
                Format = "{Sum:##,##0.##}",
                SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate,
                SummaryMode = Syncfusion.Data.DataReflectionMode.AllRecords
            });

            GridControl.TableSummaryRows.Add(gridSummaryRow);
        }

        private void GridControl_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
        {
            // Row index 0 keeps its default height, and only the other rows are measured here.
            if (e.RowIndex != 0)
            {
                var Options = new GridRowSizingOptions();
                // Every column added in InitGridColumns is passed as excluded before GetRowHeight
                // measures the row.
                Options.ExcludeColumns.Add("DocumentNumber");
                Options.ExcludeColumns.Add("RoomId");
                Options.ExcludeColumns.Add("HotelServiceName");
                Options.ExcludeColumns.Add("Qty");
                Options.ExcludeColumns.Add("Price");
                Options.ExcludeColumns.Add("Amount");

                e.Height = GridControl.GetRowHeight(e.RowIndex, Options);
                // Handled makes the grid apply e.Height instead of computing its own.
                e.Handled = true;
            }
        }
    }
}
