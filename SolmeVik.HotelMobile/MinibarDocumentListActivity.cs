/*
 * Shows minibar documents in a Syncfusion grid, filtered by date range and room. InitControls
 * moves the filter fields into a collapsible panel and wires the search button to LoadData.
 * LoadData awaits HotelMobileBusinessLogic.GetMinibarListMobile with the dates from dteFilter and
 * the room from cdeRoom, then binds the result to the grid. InitGridColumns adds room, quantity
 * and amount columns, plus a totals row that sums quantity and amount.
 */
using Android.App;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using Syncfusion.Data;
using Syncfusion.SfDataGrid;
using System;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Минибарны баримтын жагсаалт")]
    public class MinibarDocumentListActivity : BaseDocumentListActivity
    {

        /// <summary>
        /// Date-range filter whose BeginDate and EndDate bound the minibar query in LoadData.
        /// </summary>
        SmartDateView dteFilter;
        /// <summary>
        /// Room picker whose PkId is passed to the query as the room filter.
        /// </summary>
        CodeEdit cdeRoom;
        public MinibarDocumentListActivity() : base()
        {
            LayoutName = "minibar_document_list";
            ActivityId = "MinibarDocumentList";
        }

        public override void InitControls()
        {
            base.InitControls();
            LinearLayout llMainContent = FindViewById<LinearLayout>(Resource.Id.llMainContent);
            LinearLayout llFilterContent = FindViewById<LinearLayout>(Resource.Id.llFilterContent);
            ExpandableControl ecFilter = FindViewById<ExpandableControl>(Resource.Id.ecFilter);
            SmartButton btnSearch = FindViewById<SmartButton>(Resource.Id.btnSearch);
            LinearLayout llDocumentInfo = FindViewById<LinearLayout>(Resource.Id.llDocumentInfo);
            llDocumentInfo.Visibility = Android.Views.ViewStates.Gone;
            cdeRoom = FindViewById<CodeEdit>(Resource.Id.cdeRoom);
            dteFilter = FindViewById<SmartDateView>(Resource.Id.dteFilter);
            cdeRoom.SolmeVik.CodeEditId = "MobileRoom";
            // An Android view can have only one parent, so the filter layout is detached from the
            // main content before ecFilter takes it as its content.
            llMainContent.RemoveView(llFilterContent);
            // Set visible explicitly so the filters appear inside the expandable panel whatever
            // visibility the layout file gave them.
            llFilterContent.Visibility = Android.Views.ViewStates.Visible;
            ecFilter.SetContentLayout(llFilterContent);

            btnSearch.Click += (s, e) =>
            {
                // After a search, the filter panel collapses unless the user pinned it open, so
                // the refreshed grid gets the screen space.
                ecFilter.llContent.Visibility = ecFilter.isPinned ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                LoadData();
            };
        }

        protected override IDocumentBusinessLogic GetBusinessLogic()
        {
            return new DocumentBusinessLogic();
        }

        /// <summary>
        /// Declared async void, so nothing above can catch its failures. Its own catch reports
        /// errors, and finally closes the loading indicator on both success and failure.
        /// </summary>
        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // The business-logic object is disposed as soon as the list has been fetched. The
                // grid refresh below runs after disposal, using only the bound list.
                using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
                {
                    var list = await businessLogic.GetMinibarListMobile(dteFilter.BeginDate, dteFilter.EndDate, cdeRoom.PkId);
                    GridControl.ItemsSource = list;
                }
                GridControl.View.Refresh();

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        protected override void InitGridColumns()
        {
            base.InitGridColumns();
            // Each column uses Star sizing, so the three columns share the grid width.
            GridUtils.AddColumn(GridControl, "RoomId", "Өрөө", true, ColumnSizer.Star);
            GridUtils.AddColumn(GridControl, "Qty", "Тоо", true, ColumnSizer.Star, GridFieldType.Integer);
            GridUtils.AddColumn(GridControl, "Amount", "Дүн", true, ColumnSizer.Star, GridFieldType.Integer);

            GridTableSummaryRow tableSummaryRow = new GridTableSummaryRow();
            tableSummaryRow.Title = "Нийт: ";

            // With false, each sum appears under its own column instead of being merged into one
            // line after the title.
            tableSummaryRow.ShowSummaryInRow = false;

            // The format adds thousands separators and up to two decimals, so a sum of 1234.5
            // shows as "1,234.5" and 3 shows as "3". DisplayElements sums only the rows the grid
            // currently displays.
            tableSummaryRow.SummaryColumns.Add(new GridSummaryColumn()
            {
                Name = "Qty",
                MappingName = "Qty",
                Format = "{Sum:##,##0.##}",
                SummaryType = SummaryType.DoubleAggregate,
                SummaryMode = DataReflectionMode.DisplayElements
            });

            tableSummaryRow.SummaryColumns.Add(new GridSummaryColumn()
            {
                Name = "Amount",
                MappingName = "Amount",
                Format = "{Sum:##,##0.##}",
                SummaryType = SummaryType.DoubleAggregate,
                SummaryMode = DataReflectionMode.DisplayElements
            });
            GridControl.TableSummaryRows.Add(tableSummaryRow);


        }

    }
}
