/*
 * Shows a grid report of laundry services, meaning service type id 1 only, for a date range that
 * can be narrowed by location and service. It follows the same pattern as the hotel service report
 * and uses the same layout: the constructor names the layout, InitControls wires the pickers,
 * columns and totals after the base setup, and LoadData pulls rows from GetLaundryServiceReport
 * into the grid. Unlike the hotel report, it gives the name column a minimum width, enables
 * pull-to-refresh and places the totals row at the top.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.BusinessLogic;
using Syncfusion.SfDataGrid;
using Syncfusion.Data;
using SolmeVik.FENVOTRO.Utils;
using ZXing;
using SolmeVik.HotelMobile.Entity.Business;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Угаалгын үйлчилгээний тайлан")]
    public class LaundryServiceReportActivity : ReportActivity
    {
        /// <summary>
        /// Location picker; its PkId becomes the location argument of GetLaundryServiceReport.
        /// </summary>
        private CodeEdit cdeLocation;
        /// <summary>
        /// Service picker limited to type id 1; its PkId becomes the service argument.
        /// </summary>
        private CodeEdit cdeHotelService;

        public LaundryServiceReportActivity()
            : base()
        {
            // Shares the layout with HotelServiceReportActivity, so the resource ids looked up
            // below exist in both.
            this.LayoutName = "laundry_service_report";
            this.ActivityId = "LaudnryServiceReport";
        }

        public override void InitControls()
        {
            // Set before base.InitControls so the inherited setup already sees report mode.
            this.IsReport = true;
            base.InitControls();

            cdeHotelService = FindViewById<CodeEdit>(Resource.Id.cdeHotelService);
            cdeLocation = FindViewById<CodeEdit>(Resource.Id.cdeLocation);

            cdeHotelService.CodeEditId = "MobileHotelService";
            // Only services whose type id equals 1 can be picked.
            cdeHotelService.Criteria = "HotelServiceTypePkId = 1";
            cdeLocation.CodeEditId = "MobileLocation";

            GridUtils.AddColumn(gridControl, "DocumentDate", "Огноо", true, ColumnSizer.SizeToHeader, GridFieldType.Date);
            // MinimumWidth 80 keeps the Star-sized name column from being squeezed to nothing when
            // the fixed numeric columns take most of the width.
            GridUtils.AddColumn(gridControl, "HotelServiceName", "Нэр", true, ColumnSizer.Star, GridFieldType.String).MinimumWidth = 80;
            GridUtils.AddColumn(gridControl, "Qty", "Тоо", true, ColumnSizer.SizeToHeader, GridFieldType.Number);
            GridUtils.AddColumn(gridControl, "Price", "Үнэ", true, ColumnSizer.SizeToHeader, GridFieldType.Number);
            GridUtils.AddColumn(gridControl, "Amount", "Дүн", true, ColumnSizer.SizeToHeader, GridFieldType.Number);

            // Enabled on this grid only; the hotel service report leaves it off.
            gridControl.AllowPullToRefresh = true;
            GridTableSummaryRow summaryRow1 = new GridTableSummaryRow();
            summaryRow1.Title = "Нийт: ";
            summaryRow1.ShowSummaryInRow = false;
            // Top puts the totals above the data rows, so they are visible without scrolling down
            // a long list.
            summaryRow1.Position = Position.Top;
            // Each column is summed as doubles; with the format ##,##0.##, a total of 2500 shows
            // as 2,500 and 3.456 shows as 3.46.
            summaryRow1.SummaryColumns.Add(new GridSummaryColumn()
            {
                Name = "Qty",
                MappingName = "Qty",
                Format = "{Sum:##,##0.##}",
                SummaryType = SummaryType.DoubleAggregate,
                SummaryMode = DataReflectionMode.Unbound
            });

            summaryRow1.SummaryColumns.Add(new GridSummaryColumn()
            {
                Name = "Price",
                MappingName = "Price",
                Format = "{Sum:##,##0.##}",
                SummaryType = SummaryType.DoubleAggregate,
                SummaryMode = DataReflectionMode.Unbound
            });

            summaryRow1.SummaryColumns.Add(new GridSummaryColumn()
            {
                Name = "Amount",
                MappingName = "Amount",
                Format = "{Sum:##,##0.##}",
                SummaryType = SummaryType.DoubleAggregate,
                SummaryMode = DataReflectionMode.Unbound
            });

            gridControl.TableSummaryRows.Add(summaryRow1);
            gridControl.QueryRowHeight += GridControl_QueryRowHeight;
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
                {
                    // An exception from the query skips the grid update and falls through to
                    // ShowError; the grid keeps its old rows in that case.
                    List<ServiceDocumentListModel> list = await businessLogic.GetLaundryServiceReport(dteFilter.BeginDate, dteFilter.EndDate, cdeLocation.PkId, cdeHotelService.PkId);
                    if (list != null && list.Count > 0)
                    {
                        this.gridControl.ItemsSource = list;
                    }
                    else
                    {
                        // A null or empty result clears the grid and shows a warning, so rows from
                        // an earlier search do not look like the current answer.
                        this.gridControl.ItemsSource = null;
                        UserInterfaceUtils.ShowNotificationWarning(this, "Мэдээлэл олдсонгүй.", "Анхааруулга");
                    }
                    gridControl.Refresh();
                }
            }
            catch (Exception exc)
            {
                UserInterfaceUtils.ShowError(this, exc);
            }
            finally
            {
                // Always closes the indicator that was opened at the start of the try block.
                UserInterfaceUtils.CloseLoading();
            }
        }

        private void GridControl_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
        {
            // Row 0 is left to the grid's own sizing.
            if (e.RowIndex == 0)
                return;
            else
            {
                // Auto-fit considers only HotelServiceName, because the date and numeric columns
                // are excluded, so a long service name is what makes a row grow.
                GridRowSizingOptions gridRowResizingOptions = new GridRowSizingOptions();
                gridRowResizingOptions.ExcludeColumns.Add("DocumentDate");
                gridRowResizingOptions.ExcludeColumns.Add("Qty");
                gridRowResizingOptions.ExcludeColumns.Add("Price");
                gridRowResizingOptions.ExcludeColumns.Add("Amount");
                // Without Handled set to true, the computed height would be ignored.
                e.Handled = true;
                e.Height = gridControl.GetRowHeight(e.RowIndex, gridRowResizingOptions);
            }
        }
    }
}
