/*
 * Shows an employee's daily time records for the date range chosen in a date filter, in a
 * read-only grid with a bottom summary row that totals the minute fields as hours and minutes and
 * counts worked days. InitControls looks up the views, builds the columns and summary row, wires
 * the filter and the verify button, and then does the first load. LoadData fetches the lines for
 * the filter's current range and switches between the grid with its verify button and an
 * empty-state image. The verify button confirms that same range on the server and then reloads.
 */
using Android.App;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.SfDataGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// ConfigurationChanges keeps the activity from being recreated on rotation, keyboard or screen
    /// size changes, so the loaded list and the grid setup survive those events.
    /// </summary>
    [Activity(Label = "Цагийн мэдээ", ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class EmployeeTimeBalanceActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Rows from the most recent load; this list is the grid's ItemsSource and is replaced on
        /// every LoadData call.
        /// </summary>
        private List<EmployeeTimeBalanceLineModel> employeeTimesList;
        private SmartImageView imgNull;
        private GridControl gcTimeInfo;
        private SmartDateFilter dateFilter;
        private LinearLayout llBody;
        private SmartButton btnVerify;

        public EmployeeTimeBalanceActivity()
        {
            // The view ids looked up by string in InitControls are expected to exist in this
            // layout.
            LayoutName = "employee_time_info";
        }
        public override void InitControls()
        {
            // The base setup runs before any of the view lookups below.
            base.InitControls();
            gcTimeInfo = ResourcesUtils.FindViewById<GridControl>(this, "gcTimeInfo");
            imgNull = ResourcesUtils.FindViewById<SmartImageView>(this, "imgNull");
            dateFilter = ResourcesUtils.FindViewById<SmartDateFilter>(this, "dateFilter");
            llBody = ResourcesUtils.FindViewById<LinearLayout>(this, "llBody");
            btnVerify = ResourcesUtils.FindViewById<SmartButton>(this, "btnVerify");
            Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);
            // Each column binds by property name to EmployeeTimeBalanceLineModel. The cells show
            // the ...Hour and ...Str properties, while the summary row totals the matching
            // ...Minute properties, so cell values and totals come from different fields.
            GridUtils.AddColumn(gcTimeInfo, "Date", "Огноо",true, ColumnSizer.Auto, GridFieldType.Date).MinimumWidth = 160;
            GridUtils.AddColumn(gcTimeInfo, "DateName", "Гараг", true, ColumnSizer.Auto).MinimumWidth = 120;
            GridUtils.AddColumn(gcTimeInfo, "BeginTimeStr", "Оролт", true, ColumnSizer.Star).MinimumWidth = 100;
            GridUtils.AddColumn(gcTimeInfo, "EndTimeStr", "Гаралт", true, ColumnSizer.Star).MinimumWidth = 100;
            GridUtils.AddColumn(gcTimeInfo, "LagHour", "Хоцролт", true, ColumnSizer.Star).MinimumWidth = 100;
            GridUtils.AddColumn(gcTimeInfo, "AbsentHour", "Таслалт", true, ColumnSizer.Star).MinimumWidth = 100;
            GridUtils.AddColumn(gcTimeInfo, "FurloughHour", "Чөлөө", true, ColumnSizer.Star).MinimumWidth = 100;
            GridUtils.AddColumn(gcTimeInfo, "IllHour", "Өвчтэй", true, ColumnSizer.Star).MinimumWidth = 100;
            GridUtils.AddColumn(gcTimeInfo, "MainWorkHour", "Ажиллах цаг", true, ColumnSizer.Star).MinimumWidth = 100;
            GridUtils.AddColumn(gcTimeInfo, "WorkedHour", "Ажилласан цаг", true, ColumnSizer.Star).MinimumWidth = 100;
            GridUtils.AddColumn(gcTimeInfo, "WorkOverHour", "Илүү цаг", true, ColumnSizer.Star).MinimumWidth = 100;
            GridUtils.AddColumn(gcTimeInfo, "BreachHour", "Зөрчлийн цаг", true, ColumnSizer.Star).MinimumWidth = 100;
            GridUtils.AddColumn(gcTimeInfo, "IsVerifiedStr", "Баталгаажуулсан эсэх", true, ColumnSizer.Star).MinimumWidth = 80;

            // Removing the default entry first avoids a duplicate key when the custom renderer is
            // added under the same "TableSummary" name.
            gcTimeInfo.CellRenderers.Remove("TableSummary");
            gcTimeInfo.CellRenderers.Add("TableSummary", new GridTableSummaryCellRendererExt());

            GridTableSummaryRow gridTableSummaryRow = new GridTableSummaryRow();
            // With ShowSummaryInRow false, each summary sits under its own column instead of one
            // text spanning the row.
            gridTableSummaryRow.ShowSummaryInRow = false;
            // Every summary column uses its own CustomAggregate. The placeholder in Format names
            // the CustomAggregate property to display, and that name arrives in
            // CalculateAggregateFunc as pd.Name. SumN1 counts worked days and is shown under the
            // Date column rather than as a sum of dates.
            GridSummaryColumn summaryColumn1 = new GridSummaryColumn() { Name = "Date", MappingName = "Date", SummaryType = SummaryType.CustomAggregate, Format = "Ажилласан хоног: {SumN1}", CustomAggregate = new CustomAggregate() };
            GridSummaryColumn summaryColumn2 = new GridSummaryColumn() { Name = "LagHour", MappingName = "LagHour", SummaryType = SummaryType.CustomAggregate, Format = "{SumN2}", CustomAggregate = new CustomAggregate() };
            GridSummaryColumn summaryColumn3 = new GridSummaryColumn() { Name = "AbsentHour", MappingName = "AbsentHour", SummaryType = SummaryType.CustomAggregate, Format = "{SumN3}", CustomAggregate = new CustomAggregate() };
            GridSummaryColumn summaryColumn4 = new GridSummaryColumn() { Name = "FurloughHour", MappingName = "FurloughHour", SummaryType = SummaryType.CustomAggregate, Format = "{SumN4}", CustomAggregate = new CustomAggregate() };
            GridSummaryColumn summaryColumn5 = new GridSummaryColumn() { Name = "IllHour", MappingName = "IllHour", SummaryType = SummaryType.CustomAggregate, Format = "{SumN5}", CustomAggregate = new CustomAggregate() };
            GridSummaryColumn summaryColumn6 = new GridSummaryColumn() { Name = "WorkedHour", MappingName = "WorkedHour", SummaryType = SummaryType.CustomAggregate, Format = "{SumN6}", CustomAggregate = new CustomAggregate() };
            GridSummaryColumn summaryColumn7 = new GridSummaryColumn() { Name = "BreachHour", MappingName = "BreachHour", SummaryType = SummaryType.CustomAggregate, Format = "{SumN7}", CustomAggregate = new CustomAggregate() };
            GridSummaryColumn summaryColumn8 = new GridSummaryColumn() { Name = "MainWorkHour", MappingName = "MainWorkHour", SummaryType = SummaryType.CustomAggregate, Format = "{SumN8}", CustomAggregate = new CustomAggregate() };
            GridSummaryColumn summaryColumn9 = new GridSummaryColumn() { Name = "WorkOverHour", MappingName = "WorkOverHour", SummaryType = SummaryType.CustomAggregate, Format = "{SumN9}", CustomAggregate = new CustomAggregate() };
            gridTableSummaryRow.SummaryColumns = new System.Collections.ObjectModel.ObservableCollection<ISummaryColumn>
            {
                summaryColumn1,
                summaryColumn2,
                summaryColumn3,
                summaryColumn4,
                summaryColumn5,
                summaryColumn6,
                summaryColumn7,
                summaryColumn8,
                summaryColumn9,

            };
            gcTimeInfo.TableSummaryRows.Add(gridTableSummaryRow);

            // Handlers are attached before the first LoadData, so any later change to the filter
            // reloads the grid with the new BeginDate and EndDate.
            btnVerify.Click += BtnVerify_Click;
            dateFilter.EditValueChanged += (s, ev) => { LoadData(); };


            LoadData();
        }


        /// <summary>
        /// Because this is async void, callers cannot await it. Every failure is caught here and
        /// shown as an error, and the loading indicator is closed in finally whether the fetch
        /// succeeded or failed.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using(HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    employeeTimesList = new List<EmployeeTimeBalanceLineModel>();
                    // The range is read from the filter at call time, and the business logic
                    // object is disposed only after the await completes.
                    employeeTimesList = await businessLogic.GetEmployeeTimeBalance(dateFilter.BeginDate, dateFilter.EndDate);
                }

                // An empty result hides the body and the verify button and shows imgNull instead,
                // so a range with no rows offers nothing to verify.
                if (employeeTimesList.Count > 0)
                {
                    // Freezing one column keeps Date visible while the other columns scroll
                    // horizontally.
                    gcTimeInfo.FrozenColumnsCount = 1;
                    gcTimeInfo.ItemsSource = employeeTimesList;
                    gcTimeInfo.ScrollingMode = ScrollingMode.Line;

                    // An AlternationCount of 2, together with AlternatingRowColor, shades every
                    // second row.
                    gcTimeInfo.AlternationCount = 2;
                    gcTimeInfo.GridStyle.AlternatingRowColor = Android.Graphics.Color.ParseColor("#F8F8F8");
                    gcTimeInfo.AllowEditing = false;


                    llBody.Visibility = btnVerify.Visibility = Android.Views.ViewStates.Visible;
                    imgNull.Visibility = Android.Views.ViewStates.Gone;

                }
                else
                {
                    llBody.Visibility = btnVerify.Visibility = Android.Views.ViewStates.Gone;
                    imgNull.Visibility = Android.Views.ViewStates.Visible;
                }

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
        /// <summary>
        /// Verifies the range currently in the date filter and shows the text returned by the
        /// server as a notification. It then reloads so the IsVerifiedStr column reflects the new
        /// state.
        /// </summary>
        private async void BtnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                using (HREmployeeMobileBusinessLogic businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    string result = await businessLogic.VerifyEmployeeTimeBalance(dateFilter.BeginDate, dateFilter.EndDate);
                    UserInterfaceUtils.ShowNotificationInfo(this, result, "Амжилттай.");
                    // LoadData is not awaited. It shows and closes its own loading indicator and
                    // reports its own errors, separately from this handler's try block.
                    LoadData();
                }
            }
            catch(Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Баталгаажуулахад алдаа гарлаа.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        /// <summary>
        /// Summary-row cell renderer. It paints a fixed background colour after the base layout on
        /// every layout pass.
        /// </summary>
        public class GridTableSummaryCellRendererExt : GridTableSummaryCellRenderer
        {
            public GridTableSummaryCellRendererExt()
            {

            }
            protected override void OnLayout(Syncfusion.GridCommon.ScrollAxis.RowColumnIndex rowColumnIndex, Android.Views.View view, int left, int top, int right, int bottom)
            {
                base.OnLayout(rowColumnIndex, view, left, top, right, bottom);
                view.SetBackgroundColor(Android.Graphics.Color.Rgb(250, 236, 181));
            }
        }
        /// <summary>
        /// Holds the formatted totals as strings, one property per placeholder used in the summary
        /// Format strings. The grid reads the property named in a placeholder after the action has
        /// set it.
        /// </summary>
        public class CustomAggregate : ISummaryAggregate
        {
            public CustomAggregate()
            {
            }
            public string SumN1 { get; set; }
            public string SumN2 { get; set; }
            public string SumN3 { get; set; }
            public string SumN4 { get; set; }
            public string SumN5 { get; set; }
            public string SumN6 { get; set; }
            public string SumN7 { get; set; }
            public string SumN8 { get; set; }
            public string SumN9 { get; set; }

            public Action<System.Collections.IEnumerable, string, PropertyDescriptor> CalculateAggregateFunc()
            {
                // Returns the aggregate action. The items are treated as model lines, and pd.Name
                // selects which single total is computed, so each call fills only the property
                // being requested.
                return new Action<System.Collections.IEnumerable, string, PropertyDescriptor>((items, property, pd) =>
                {
                    IEnumerable<EmployeeTimeBalanceLineModel> source = (items as IEnumerable<EmployeeTimeBalanceLineModel>);
                    if (pd.Name == "SumN1")
                    {
                        // Counts the days that have any worked minutes; days with zero or negative
                        // WorkedMinute are left out.
                        int sumN1 = source.Where(a => a.WorkedMinute > 0).Count();
                        SumN1 = sumN1.ToString();
                    }
                    else if (pd.Name == "SumN2")
                    {
                        // The minute total is split into hours and a two-digit minutes part. 135
                        // minutes gives 135/60 = 2 and 135%60 = 15, shown as "2:15". 125 minutes
                        // gives "2:05" because of the 00 format. Hours are not capped at 24, so
                        // 1500 minutes gives "25:00".
                        int sumN2 = source.Sum(a => a.LagMinute);
                        SumN2 = string.Format("{0}:{1:00}", (Convert.ToInt32(sumN2) / 60), (Convert.ToInt32(sumN2) % 60));
                    }
                    else if (pd.Name == "SumN3")
                    {
                        // Uses the same H:MM formatting, applied to the absent minutes.
                        int sumN3 = source.Sum(a => a.AbsentMinute);
                        SumN3 = string.Format("{0}:{1:00}", (Convert.ToInt32(sumN3) / 60), (Convert.ToInt32(sumN3) % 60));
                    }
                    else if (pd.Name == "SumN4")
                    {
                        int sumN4 = source.Sum(a => a.FurloughMinute);
                        SumN4 = string.Format("{0}:{1:00}", (Convert.ToInt32(sumN4) / 60), (Convert.ToInt32(sumN4) % 60));
                    }
                    else if (pd.Name == "SumN5")
                    {
                        int sumN5 = source.Sum(a => a.IllMinute);
                        SumN5 = string.Format("{0}:{1:00}", (Convert.ToInt32(sumN5) / 60), (Convert.ToInt32(sumN5) % 60));
                    }
                    else if (pd.Name == "SumN6")
                    {
                        int sumN6 = source.Sum(a => a.WorkedMinute);
                        SumN6 = string.Format("{0}:{1:00}", (Convert.ToInt32(sumN6) / 60), (Convert.ToInt32(sumN6) % 60));
                    }
                    else if (pd.Name == "SumN7")
                    {
                        int sumN7 = source.Sum(a => a.BreachMinute);
                        SumN7 = string.Format("{0}:{1:00}", (Convert.ToInt32(sumN7) / 60), (Convert.ToInt32(sumN7) % 60));
                    }
                    else if (pd.Name == "SumN8")
                    {
                        // SumN8 holds the main work minutes and SumN9 the overtime minutes,
                        // matching the Format strings of summaryColumn8 and summaryColumn9 rather
                        // than the order of the grid columns.
                        int sumN8 = source.Sum(a => a.MainWorkMinute);
                        SumN8 = string.Format("{0}:{1:00}", (Convert.ToInt32(sumN8)/60), (Convert.ToInt32(sumN8)%60));
                    }
                    else if (pd.Name == "SumN9")
                    {
                        int sumN9 = source.Sum(a => a.WorkOverMinute);
                        SumN9 = string.Format("{0}:{1:00}", (Convert.ToInt32(sumN9) / 60), (Convert.ToInt32(sumN9) % 60));
                    }
                });
            }
        }
    }
}
