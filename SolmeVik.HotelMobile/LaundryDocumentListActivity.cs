/*
 * Lists laundry documents in a data grid filtered by a date range and a room. InitControls moves
 * the filter layout into a collapsible control and wires the filter button to LoadData. LoadData
 * fetches the rows through HotelMobileBusinessLogic and refreshes the grid. InitGridColumns adds
 * room, quantity and amount columns plus a totals row that sums quantity and amount, and
 * GetBusinessLogic supplies the document business logic the base list activity asks for.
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
    [Activity(Label = "Угаалгын баримтын жагсаалт")]
    public class LaundryDocumentListActivity : BaseDocumentListActivity
    {
        SmartDateView dteFilter;
        CodeEdit cdeRoom;

        public LaundryDocumentListActivity()
        {
            LayoutName = "laundry_document_list";
            ActivityId = "LaundryDocumentList";
        }

        public override void InitControls()
        {
            base.InitControls();

            var base_llMain = FindViewById<LinearLayout>(Resource.Id.llMain);
            var llFilter = FindViewById<LinearLayout>(Resource.Id.llFilter);
            var ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);

            SmartButton btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);
            LinearLayout llInfo = FindViewById<LinearLayout>(Resource.Id.llInfo);
            // The info panel stays hidden on this screen.
            llInfo.Visibility = ViewStates.Gone;

            cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
            dteFilter = FindViewById<SmartDateView>(Resource.Id.dteFilter);

            cdeRoom.SolmeVik.CodeEditId = "MobileRoom";

            // An Android view can have only one parent, so llFilter is detached from the main
            // layout before it goes inside ecFilter; adding it while still attached would throw.
            base_llMain.RemoveView(llFilter);
            llFilter.Visibility = ViewStates.Visible;
            ecFilter.SetContentLayout(llFilter);

            btnFilter.Click += (s, e) =>
            {
                // Applying the filter collapses the panel unless it is pinned, then reloads with
                // the current date range and room.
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
                    // The dates come from the date view and the room from cdeRoom.PkId; the result
                    // replaces the grid's whole source.
                    GridControl.ItemsSource = await businessLogic.GetLaundryListMobile(dteFilter.BeginDate, dteFilter.EndDate, cdeRoom.PkId);
                }
                GridControl.View.Refresh();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // Closes the indicator whether the fetch succeeded or failed.
                UserInterfaceUtils.CloseLoading();
            }
        }

        protected override void InitGridColumns()
        {
            base.InitGridColumns();

            GridUtils.AddColumn(GridControl, "RoomId", "Өрөө", true, ColumnSizer.Auto, GridFieldType.Text);
            GridUtils.AddColumn(GridControl, "Qty", "Тоо", true, ColumnSizer.AutoLastColumnFill, GridFieldType.Decimal);
            GridUtils.AddColumn(GridControl, "Amount", "Дүн", true, ColumnSizer.AutoLastColumnFill, GridFieldType.Decimal);

            // With ShowSummaryInRow false, each sum sits under its own column. The format adds
            // thousands separators and up to two decimals, so 12345.678 shows as 12,345.68 and 3
            // shows as 3.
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
