/*
 * Shows minibar service records in a grid, filtered by date range, location and item. InitControls
 * links the two code-edit filters to their lookup ids, adds five columns and a totals row, and
 * hooks up per-row height sizing. LoadData is an override, so when it runs depends on the base
 * report activity. It reads dteFilter's dates and the two filters' PkIds, awaits the report, and
 * binds the result or clears the grid with a warning. The loading indicator is closed in every
 * outcome.
 */
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.HotelMobile.Entity.Business;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.POS;
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls.Inherited;
using Android.Content.PM;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Entity;

namespace SolmeVik.HotelMobile
{
    [Android.App.Activity(Label = "Минибар үйлчилгээний тайлан")]
    public class MinibarServiceReportActivity : ReportActivity
    {
        /// <summary>
        /// Filter controls; only their PkId values reach the query in LoadData.
        /// </summary>
        CodeEdit cdeLocation;
        CodeEdit cdeItem;

        public MinibarServiceReportActivity()
        {
            LayoutName = "minibar_service_report";
            ActivityId = "MinibarServiceReport";
        }

        public override void InitControls()
        {
            // This is set before base.InitControls so the flag is already in place while the base
            // setup runs.
            base.IsReport = true;
            base.InitControls();

            cdeItem = FindViewById<CodeEdit>(Resource.Id.cdeItem);
            cdeLocation = FindViewById<CodeEdit>(Resource.Id.cdeLocation);
            // The CodeEditId strings pick the lookup each filter uses.
            cdeItem.SolmeVik.CodeEditId = "MobileItem";
            cdeLocation.SolmeVik.CodeEditId = "MobileLocation";

            // Mapping names come from nameof on ServiceDocumentListModel, so they follow any
            // renamed property. Only ItemName is sized to its header; the other columns use Auto.
            GridUtils.AddColumn(gridControl, nameof(ServiceDocumentListModel.DocumentDate),"Огноо",true,Syncfusion.SfDataGrid.ColumnSizer.Auto,  GridFieldType.Date);
            GridUtils.AddColumn(gridControl, nameof(ServiceDocumentListModel.ItemName), "Нэр", true, Syncfusion.SfDataGrid.ColumnSizer.SizeToHeader, GridFieldType.Text);
            GridUtils.AddColumn(gridControl, nameof(ServiceDocumentListModel.Qty), "Тоо", true, Syncfusion.SfDataGrid.ColumnSizer.Auto, GridFieldType.Number);
            GridUtils.AddColumn(gridControl, nameof(ServiceDocumentListModel.Price), "Үнэ", true, Syncfusion.SfDataGrid.ColumnSizer.Auto, GridFieldType.Number);
            GridUtils.AddColumn(gridControl, nameof(ServiceDocumentListModel.Amount), "Дүн", true, Syncfusion.SfDataGrid.ColumnSizer.Auto, GridFieldType.Number);

            // With ShowSummaryInRow false, each sum is shown under its own column instead of as
            // one text row. InView totals only the rows in the current view. The format turns
            // 1234.5 into "1,234.5".
            var tableSummary = new Syncfusion.SfDataGrid.GridTableSummaryRow();
            tableSummary.Title = "Нийт: ";
            tableSummary.ShowSummaryInRow = false;
            tableSummary.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn() { Name = "Qty", MappingName = "Qty", Format = "{Sum:##,##0.##}", SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate, SummaryMode = Syncfusion.Data.DataReflectionMode.InView });
            tableSummary.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn() { Name = "Price", MappingName = "Price", Format = "{Sum:##,##0.##}", SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate, SummaryMode = Syncfusion.Data.DataReflectionMode.InView });
            tableSummary.SummaryColumns.Add(new Syncfusion.SfDataGrid.GridSummaryColumn() { Name = "Amount", MappingName = "Amount", Format = "{Sum:##,##0.##}", SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate, SummaryMode = Syncfusion.Data.DataReflectionMode.InView });
            gridControl.TableSummaryRows.Add(tableSummary);
            gridControl.QueryRowHeight += GridControl_QueryRowHeight;
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (HotelMobileBusinessLogic businessLogic = new HotelMobileBusinessLogic())
                {
                    var data = await businessLogic.GetMinibarServiceReport(dteFilter.BeginDate, dteFilter.EndDate, cdeLocation.PkId, cdeItem.PkId);
                    
                    // On a null or empty result the source is set to null, so rows from an earlier
                    // query do not stay on screen beside the warning.
                    if (data != null && data.Count > 0)
                    {
                        gridControl.ItemsSource = data;
                    }
                    else
                    {
                        gridControl.ItemsSource = null;
                        UserInterfaceUtils.ShowNotificationWarning(this, "Мэдээлэл олдсонгүй.", "Анхааруулга");
                    }
                    gridControl.Refresh();
                }
            }
            catch (Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Row 0 is the header and keeps its default height. For every other row, four columns are
        /// excluded, so the height fits only the ItemName text. Setting Handled is what makes the
        /// grid use e.Height.
        /// </summary>
        private void GridControl_QueryRowHeight(object sender, Syncfusion.SfDataGrid.QueryRowHeightEventArgs e)
        {
            if (e.RowIndex != 0)
            {
                var options = new Syncfusion.SfDataGrid.GridRowSizingOptions();
                options.ExcludeColumns.Add(nameof(ServiceDocumentListModel.DocumentDate));
                options.ExcludeColumns.Add(nameof(ServiceDocumentListModel.Qty));
                options.ExcludeColumns.Add(nameof(ServiceDocumentListModel.Price));
                options.ExcludeColumns.Add(nameof(ServiceDocumentListModel.Amount));
                e.Handled = true;
                e.Height = gridControl.GetRowHeight(e.RowIndex, options);
            }
        }
    }
}
