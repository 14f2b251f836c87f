/*
 * Lists room service documents in a data grid filtered by a date range, a room and a hotel
 * service. The filter layout is moved into a collapsible control, and the filter button triggers
 * LoadData. LoadData passes all three filter values to HotelMobileBusinessLogic and refreshes the
 * grid with the result. InitGridColumns defines room, quantity, discount and amount columns and a
 * totals row summing the last three, while GetBusinessLogic supplies the document business logic
 * for the base list activity.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.HotelMobile.Entity.Business;
using System;
using Syncfusion.Data;
using Syncfusion.SfDataGrid;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Өрөөний үйлчилгээний баримтын жагсаалт")]
    public class RoomServiceDocumentListActivity : BaseDocumentListActivity
    {
        SmartDateView dteFilter;
        CodeEdit cdeRoom;
        CodeEdit cdeHotelService;

        public RoomServiceDocumentListActivity()
        {
            LayoutName = "roomservice_document_list";
            ActivityId = "RoomServiceDocumentList";
        }

        public override void InitControls()
        {
            base.InitControls();

            var base_llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
            var llFilter = FindViewById<LinearLayout>(Resource.Id.llFilter);
            var ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);

            SmartButton btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);

            cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
            cdeHotelService = FindViewById<CodeEdit>(Resource.Id.cdeHotelService);
            dteFilter = FindViewById<SmartDateView>(Resource.Id.dteFilter);

            cdeRoom.SolmeVik.CodeEditId = "MobileRoom";
            cdeHotelService.SolmeVik.CodeEditId = "MobileHotelService";
            // The service lookup offers no service whose HotelServiceTypePkId is 1 or 6.
            cdeHotelService.SolmeVik.Criteria = "HotelServiceTypePkId != 1 AND HotelServiceTypePkId != 6";
            // An Android view can have only one parent, so llFilter must leave the main layout
            // before ecFilter takes it as content; otherwise adding it would throw.
            base_llMain.RemoveView(llFilter);
            llFilter.Visibility = ViewStates.Visible;
            ecFilter.SetContentLayout(llFilter);

            btnFilter.Click += (s, e) =>
            {
                // Applying the filter collapses the panel unless it is pinned, then reloads with
                // the current values.
                ecFilter.llContent.Visibility = ecFilter.isPinned ? ViewStates.Visible : ViewStates.Gone;
                LoadData();
            };
        }

        protected override FENVOTRO.BusinessLogic.Interfaces.IDocumentBusinessLogic GetBusinessLogic()
        {
            return new DocumentBusinessLogic();
        }

        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new HotelMobileBusinessLogic())
                {
                    // The date range, cdeRoom.PkId and cdeHotelService.PkId are sent together, and
                    // the result replaces the grid's whole source.
                    GridControl.ItemsSource = await businessLogic.GetRoomServiceListMobile(dteFilter.BeginDate, dteFilter.EndDate, cdeRoom.PkId, cdeHotelService.PkId);
                }
                GridControl.View.Refresh();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // Closes the indicator on both success and failure.
                UserInterfaceUtils.CloseLoading();
            }
        }

        protected override void InitGridColumns()
        {
            base.InitGridColumns();

            GridUtils.AddColumn(GridControl, "RoomId", "Өрөө", true, ColumnSizer.Auto, GridFieldType.Text);
            // Star sizing gives the quantity column a share of the width left after the auto-sized
            // room column.
            GridUtils.AddColumn(GridControl, "Qty", "Тоо", true, ColumnSizer.Star, GridFieldType.Decimal);
            GridUtils.AddColumn(GridControl, "DiscountAmount", "Хөнгөлөлтийн дүн", true, ColumnSizer.AutoLastColumnFill, GridFieldType.Text);
            GridUtils.AddColumn(GridControl, "Amount", "Дүн", true, ColumnSizer.AutoLastColumnFill, GridFieldType.Decimal);

            // Totals row with each sum under its own column. The format adds thousands separators
            // and at most two decimals, so 1500.5 shows as 1,500.5.
            var summary = new GridTableSummaryRow();
            summary.Title = "Нийт: ";
            summary.ShowSummaryInRow = false;

            summary.SummaryColumns.Add(new GridSummaryColumn
            {
                Name = "Qty",
                MappingName = "Qty",
                Format = "{Sum:##,##0.##}",
                SummaryType = SummaryType.DoubleAggregate,
                SummaryMode = DataReflectionMode.CellValue
            });

            // The discount total is summed from cell values in the same format as quantity and
            // amount.
            summary.SummaryColumns.Add(new GridSummaryColumn
            {
                Name = "DiscountAmount",
                MappingName = "DiscountAmount",
                Format = "{Sum:##,##0.##}",
                SummaryType = SummaryType.DoubleAggregate,
                SummaryMode = DataReflectionMode.CellValue
            });

            summary.SummaryColumns.Add(new GridSummaryColumn
            {
                Name = "Amount",
                MappingName = "Amount",
                Format = "{Sum:##,##0.##}",
                SummaryType = SummaryType.DoubleAggregate,
                SummaryMode = DataReflectionMode.CellValue
            });

            GridControl.TableSummaryRows.Add(summary);
        }
    }
}
