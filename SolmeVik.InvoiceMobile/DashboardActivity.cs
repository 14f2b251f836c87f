/*
 * A portrait dashboard screen that moves its filter panel into a collapsible container and calls
 * LoadData when the screen loads and when the filter button is pressed. It also offers four
 * helpers that set up a Syncfusion SfChart passed in by the caller. Each helper adds a tooltip and
 * a zoom/pan behavior, sets a category X axis and a numerical Y axis with one number format, then
 * clears the chart's series and adds new ones. Those series bind to ChartData properties by name,
 * so the string paths must match property names on the item type. InitControls must run before the
 * filter button can raise its click handler, since that is where the handler is attached and the
 * container is found.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Syncfusion.Charts;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.Entity;

namespace SolmeVik.InvoiceMobile
{
    /// <summary>
    /// The screen is locked to portrait, so a rotation does not recreate the activity with a
    /// landscape layout.
    /// </summary>
    [Activity(Label = "Удирдлага хяналт", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DashboardActivity : BaseAppCompatActivity
    {
        public SolmeVik.Droid.Controls.Inherited.SmartListView listView;
        public SmartDateView dateFilter;
        SolmeVik.Droid.Controls.SmartButton btnFilter;
        LinearLayout llMain, llFilter;

        /// <summary>
        /// Collapsible container that ends up holding llFilter once InitControls has run.
        /// </summary>
        ExpandableControl ecFilter;

        /// <summary>
        /// Only sets identifiers kept on the base class; LayoutName names the layout that holds the
        /// ids looked up in InitControls.
        /// </summary>
        public DashboardActivity()
        {
            this.ActivityId = "InvoiceDashboard";
            this.LayoutName = "issuedinvoicedashboard_list";
        }

        /// <summary>
        /// Computed on every read from the current clock: midnight on January 1 of the current
        /// year.
        /// </summary>
        private System.DateTime BeginDate { get { return new System.DateTime(System.DateTime.Now.Year, 1, 1); } }
        /// <summary>
        /// Midnight at the start of December 31, not its end, so a later time on that day is past
        /// this value if it is used as an upper bound.
        /// </summary>
        private System.DateTime EndDate { get { return new System.DateTime(System.DateTime.Now.Year, 12, 31); } }

        public override void InitControls()
        {
            base.InitControls();
            dateFilter = FindViewById<SmartDateView>(Resource.Id.dateView);
            llMain = FindViewById<LinearLayout>(Resource.Id.layoutMain);
            ecFilter = FindViewById<ExpandableControl>(Resource.Id.expandT);
            llFilter = FindViewById<LinearLayout>(Resource.Id.llFilter);
            btnFilter = FindViewById<SolmeVik.Droid.Controls.SmartButton>(Resource.Id.btnFilter);

            // An Android view may have only one parent, and adding a view that already has one
            // throws, so llFilter is detached from llMain before it is handed to the expandable
            // control.
            llMain.RemoveView(llFilter);
            // Made visible here so it shows once it sits inside the container, whatever visibility
            // the layout gave it.
            llFilter.Visibility = ViewStates.Visible;

            ecFilter.SetContentLayout(llFilter);

            btnFilter.Click += BtnFilter_Click;
            btnFilter.SetBackgroundTint("@color/brandColor");
        }

        private void BtnFilter_Click(object sender, System.EventArgs e)
        {
            // After a filter is applied, the panel stays open only when the container is pinned;
            // otherwise its content is hidden to free space for the results.
            ecFilter.llContent.Visibility = ecFilter.isPinned ? ViewStates.Visible : ViewStates.Gone;

            LoadData();
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            // The first load runs after the base class has finished its own loading step.
            LoadData();
        }
        /// <summary>
        /// Configures a money chart whose labels, tooltips and both axes use a thousands-grouped
        /// whole-number format with the ₮ sign appended. For example, a value of 1234567 is shown
        /// as "1,234,567₮", with separators that follow the current culture. CONE draws a pie with
        /// slices keyed by each item's Invoice property, and any other type draws a single column
        /// series keyed by Id.
        /// </summary>
        public void FillChart(string primaryTitle, string secondaryTitle, Com.Syncfusion.Charts.SfChart chart, List<ChartData> lstData, SolmeVik.Droid.Controls.ChartType chartType = SolmeVik.Droid.Controls.ChartType.COLUMN)
        {
            string format = "#,##0₮";
            chart.Title.Enabled = false;

            Com.Syncfusion.Charts.ChartTooltipBehavior tooltipBehavior = new Com.Syncfusion.Charts.ChartTooltipBehavior();
            tooltipBehavior.LabelFormat = format;
            chart.Behaviors.Add(tooltipBehavior);

            chart.SetBackgroundColor((Color.Transparent));

            Com.Syncfusion.Charts.ChartZoomPanBehavior zoomPanBehavior = new Com.Syncfusion.Charts.ChartZoomPanBehavior();
            zoomPanBehavior.DoubleTapEnabled = true;
            zoomPanBehavior.ZoomMode = Com.Syncfusion.Charts.ZoomMode.Xy;
            zoomPanBehavior.ZoomingEnabled = true;
            chart.Behaviors.Add(zoomPanBehavior);

            Com.Syncfusion.Charts.CategoryAxis primaryAxis = new Com.Syncfusion.Charts.CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            primaryAxis.LabelStyle.LabelFormat = format;

            chart.PrimaryAxis = primaryAxis;

            Com.Syncfusion.Charts.NumericalAxis secondaryAxis = new Com.Syncfusion.Charts.NumericalAxis();
            secondaryAxis.Title.Text = secondaryTitle;
            secondaryAxis.LabelStyle.LabelFormat = format;

            chart.SecondaryAxis = secondaryAxis;

            // Only CONE takes the pie branch; every other ChartType value falls through to
            // columns.
            if (chartType == SolmeVik.Droid.Controls.ChartType.CONE)
            {
                Com.Syncfusion.Charts.PieSeries pieSeries = new Com.Syncfusion.Charts.PieSeries();
                pieSeries.ItemsSource = lstData;
                pieSeries.XBindingPath = "Invoice";
                pieSeries.YBindingPath = "Value";
                // Pie labels are placed outside the slices so that narrow slices can still be
                // read.
                pieSeries.DataMarker.ShowLabel = true;
                pieSeries.DataMarker.LabelStyle.LabelFormat = format;
                pieSeries.DataMarker.LabelStyle.LabelPosition = DataMarkerLabelPosition.Outer;
                pieSeries.Label = secondaryTitle;
                pieSeries.EnableAnimation = true;
                pieSeries.TooltipEnabled = true;
                // Clearing first leaves exactly one series on the chart even when the same chart
                // is filled again.
                chart.Series.Clear();
                chart.Series.Add(pieSeries);
            }
            else
            {
                Com.Syncfusion.Charts.ColumnSeries column = new Com.Syncfusion.Charts.ColumnSeries();
                column.ItemsSource = lstData;
                column.XBindingPath = "Id";
                column.YBindingPath = "Value";
                column.DataMarker.ShowLabel = true;
                // Column markers show each point's share of the series total rather than its raw
                // value. For example, values 30 and 70 are labelled as 30% and 70%.
                column.DataMarker.LabelContent = Com.Syncfusion.Charts.LabelContent.Percentage;
                column.DataMarker.LabelStyle.LabelFormat = format;
                column.Label = secondaryTitle;
                column.EnableAnimation = true;
                column.TooltipEnabled = true;
                chart.Series.Clear();
                chart.Series.Add(column);
            }
            // The legend sits under the plot, where it has the full screen width in portrait.
            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
        }
        /// <summary>
        /// Same setup as FillChart, but for counts: the format has no currency sign, so 1500 is
        /// shown as "1,500".
        /// </summary>
        public void FillChartQty(string primaryTitle, string secondaryTitle, Com.Syncfusion.Charts.SfChart chart, List<SolmeVik.InvoiceMobile.Entity.ChartData> lstData, SolmeVik.Droid.Controls.ChartType chartType = SolmeVik.Droid.Controls.ChartType.COLUMN)
        {
            string format = "#,##0";
            chart.Title.Enabled = false;

            Com.Syncfusion.Charts.ChartTooltipBehavior tooltipBehavior = new Com.Syncfusion.Charts.ChartTooltipBehavior();
            tooltipBehavior.LabelFormat = format;
            chart.Behaviors.Add(tooltipBehavior);

            chart.SetBackgroundColor((Color.Transparent));

            Com.Syncfusion.Charts.ChartZoomPanBehavior zoomPanBehavior = new Com.Syncfusion.Charts.ChartZoomPanBehavior();
            zoomPanBehavior.DoubleTapEnabled = true;
            zoomPanBehavior.ZoomMode = Com.Syncfusion.Charts.ZoomMode.Xy;
            zoomPanBehavior.ZoomingEnabled = true;
            chart.Behaviors.Add(zoomPanBehavior);

            Com.Syncfusion.Charts.CategoryAxis primaryAxis = new Com.Syncfusion.Charts.CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            primaryAxis.LabelStyle.LabelFormat = format;

            chart.PrimaryAxis = primaryAxis;

            Com.Syncfusion.Charts.NumericalAxis secondaryAxis = new Com.Syncfusion.Charts.NumericalAxis();
            secondaryAxis.Title.Text = secondaryTitle;
            secondaryAxis.LabelStyle.LabelFormat = format;

            chart.SecondaryAxis = secondaryAxis;

            if (chartType == SolmeVik.Droid.Controls.ChartType.CONE)
            {
                Com.Syncfusion.Charts.PieSeries pieSeries = new Com.Syncfusion.Charts.PieSeries();
                pieSeries.ItemsSource = lstData;
                pieSeries.XBindingPath = "Invoice";
                pieSeries.YBindingPath = "Value";
                pieSeries.DataMarker.ShowLabel = true;
                pieSeries.DataMarker.LabelStyle.LabelFormat = format;
                pieSeries.DataMarker.LabelStyle.LabelPosition = DataMarkerLabelPosition.Outer;
                pieSeries.Label = secondaryTitle;
                pieSeries.EnableAnimation = true;
                pieSeries.TooltipEnabled = true;
                chart.Series.Clear();
                chart.Series.Add(pieSeries);
            }
            else
            {
                Com.Syncfusion.Charts.ColumnSeries column = new Com.Syncfusion.Charts.ColumnSeries();
                column.ItemsSource = lstData;
                column.XBindingPath = "Id";
                column.YBindingPath = "Value";
                column.DataMarker.ShowLabel = true;
                column.DataMarker.LabelContent = Com.Syncfusion.Charts.LabelContent.Percentage;
                column.DataMarker.LabelStyle.LabelFormat = format;
                column.Label = secondaryTitle;
                column.EnableAnimation = true;
                column.TooltipEnabled = true;
                chart.Series.Clear();
                chart.Series.Add(column);
            }
            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
        }
        /// <summary>
        /// Compares two periods. For columns, lstData1 becomes the "previous year" series in yellow
        /// and lstData2 the "this year" series in blue, drawn side by side in each category. For
        /// CONE, only lstData1 is drawn as a pie keyed by Id, and lstData2 and state are ignored.
        /// </summary>
        public void FillYearChart(string primaryTitle, string secondaryTitle, Com.Syncfusion.Charts.SfChart chart, List<ChartData> lstData1, List<ChartData> lstData2, string state, SolmeVik.Droid.Controls.ChartType chartType = SolmeVik.Droid.Controls.ChartType.COLUMN)
        {
            string format = "#,##0";
            chart.Title.Enabled = false;

            Com.Syncfusion.Charts.ChartTooltipBehavior tooltipBehavior = new Com.Syncfusion.Charts.ChartTooltipBehavior();
            tooltipBehavior.LabelFormat = format;
            chart.Behaviors.Add(tooltipBehavior);

            chart.SetBackgroundColor((Color.Transparent));

            Com.Syncfusion.Charts.ChartZoomPanBehavior zoomPanBehavior = new Com.Syncfusion.Charts.ChartZoomPanBehavior();
            zoomPanBehavior.DoubleTapEnabled = true;
            zoomPanBehavior.ZoomMode = Com.Syncfusion.Charts.ZoomMode.Xy;
            zoomPanBehavior.ZoomingEnabled = true;
            chart.Behaviors.Add(zoomPanBehavior);

            Com.Syncfusion.Charts.CategoryAxis primaryAxis = new Com.Syncfusion.Charts.CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            primaryAxis.LabelStyle.LabelFormat = format;

            chart.PrimaryAxis = primaryAxis;

            Com.Syncfusion.Charts.NumericalAxis secondaryAxis = new Com.Syncfusion.Charts.NumericalAxis();
            secondaryAxis.Title.Text = secondaryTitle;
            secondaryAxis.LabelStyle.LabelFormat = format;

            chart.SecondaryAxis = secondaryAxis;

            if (chartType == SolmeVik.Droid.Controls.ChartType.CONE)
            {
                Com.Syncfusion.Charts.PieSeries pieSeries = new Com.Syncfusion.Charts.PieSeries();
                pieSeries.ItemsSource = lstData1;
                pieSeries.XBindingPath = "Id";
                pieSeries.YBindingPath = "Value";
                pieSeries.DataMarker.ShowLabel = true;
                pieSeries.DataMarker.LabelStyle.LabelFormat = format;
                pieSeries.Label = secondaryTitle;
                pieSeries.EnableAnimation = true;
                pieSeries.TooltipEnabled = true;
                chart.Series.Clear();
                chart.Series.Add(pieSeries);
            }
            else
            {
                Com.Syncfusion.Charts.ColumnSeries column1 = new Com.Syncfusion.Charts.ColumnSeries();
                column1.Label = "Өмнөх жил";
                column1.ItemsSource = lstData1;
                Com.Syncfusion.Charts.ColumnSeries column2 = new Com.Syncfusion.Charts.ColumnSeries();
                column2.Label = "Энэ жил";
                column2.ItemsSource = lstData2;

                // state chooses the X property: "Amount" groups by Month and "Percent" groups by
                // YEAR. Comparison is case-sensitive, and any other value leaves both X binding
                // paths unset.
                if (state == "Amount")
                {
                    column1.XBindingPath = "Month";
                    column1.YBindingPath = "Value";
                    column2.XBindingPath = "Month";
                    column2.YBindingPath = "Value";
                }
                else if (state == "Percent")
                {
                    column1.XBindingPath = "YEAR";
                    column1.YBindingPath = "Value";
                    column2.XBindingPath = "YEAR";
                    column2.YBindingPath = "Value";
                }


                // Both series get the same marker setup and differ only in color, which tells them
                // apart in the legend.
                column1.DataMarker.ShowLabel = true;
                column1.DataMarker.LabelStyle.LabelFormat = format;
                column1.DataMarker.LabelStyle.LabelPosition = DataMarkerLabelPosition.Outer;
                column1.Color = Color.Rgb(242, 200, 15);
                column1.EnableAnimation = true;
                column1.TooltipEnabled = true;

                column2.DataMarker.ShowLabel = true;
                column2.DataMarker.LabelStyle.LabelFormat = format;
                column2.DataMarker.LabelStyle.LabelPosition = DataMarkerLabelPosition.Outer;
                column2.Color = Color.Rgb(0, 157, 224);
                column2.EnableAnimation = true;
                column2.TooltipEnabled = true;

                // Added in this order, the earlier-year series comes first in every category and
                // in the legend.
                chart.Series.Clear();
                chart.Series.Add(column1);
                chart.Series.Add(column2);
            }

            chart.Legend.DockPosition = ChartDock.Bottom;
            chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
        }
        /// <summary>
        /// Draws one column series for each distinct GroupValue in lstData, each fed with only its
        /// own rows and keyed by Id. The chartType argument does not change the output, which is
        /// always columns.
        /// </summary>
        public void FillMonthChart(string primaryTitle, string secondaryTitle, Com.Syncfusion.Charts.SfChart chart, List<SolmeVik.InvoiceMobile.Entity.ChartData> lstData, SolmeVik.Droid.Controls.ChartType chartType = SolmeVik.Droid.Controls.ChartType.COLUMN)
        {
            string format = "#,##0";
            chart.Title.Enabled = false;

            Com.Syncfusion.Charts.ChartTooltipBehavior tooltipBehavior = new Com.Syncfusion.Charts.ChartTooltipBehavior();
            tooltipBehavior.LabelFormat = format;
            chart.Behaviors.Add(tooltipBehavior);

            chart.SetBackgroundColor((Color.Transparent));

            Com.Syncfusion.Charts.ChartZoomPanBehavior zoomPanBehavior = new Com.Syncfusion.Charts.ChartZoomPanBehavior();
            zoomPanBehavior.DoubleTapEnabled = true;
            zoomPanBehavior.ZoomMode = Com.Syncfusion.Charts.ZoomMode.Xy;
            zoomPanBehavior.ZoomingEnabled = true;
            chart.Behaviors.Add(zoomPanBehavior);

            Com.Syncfusion.Charts.CategoryAxis primaryAxis = new Com.Syncfusion.Charts.CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            primaryAxis.LabelStyle.LabelFormat = format;

            chart.PrimaryAxis = primaryAxis;

            Com.Syncfusion.Charts.NumericalAxis secondaryAxis = new Com.Syncfusion.Charts.NumericalAxis();
            secondaryAxis.Title.Text = secondaryTitle;
            secondaryAxis.LabelStyle.LabelFormat = format;

            chart.SecondaryAxis = secondaryAxis;

            // Cleared before the loop, so an empty lstData leaves the chart with no series at all.
            chart.Series.Clear();
            // GroupBy keeps the order in which each key first appears. For example, rows with
            // GroupValue A, B, A produce series A (two rows) and then series B (one row).
            var Customers = lstData.GroupBy(x => x.GroupValue).Select(y => new { Id = y.Key }).ToList();
            if (Customers != null && Customers.Count > 0)
            {
                foreach (var item in Customers)
                {
                    Com.Syncfusion.Charts.ColumnSeries column = new Com.Syncfusion.Charts.ColumnSeries();
                    // Each series gets its own filtered list, so changes to lstData after this
                    // call do not reach the chart.
                    column.ItemsSource = lstData.Where(t => t.GroupValue == item.Id).ToList();
                    column.XBindingPath = "Id";
                    column.YBindingPath = "Value";
                    column.DataMarker.ShowLabel = true;
                    column.DataMarker.LabelStyle.LabelFormat = format;
                    // Every series carries the same label, so the legend could not tell them
                    // apart, which is why it is collapsed below.
                    column.Label = secondaryTitle;
                    column.EnableAnimation = true;
                    column.TooltipEnabled = true;
                    chart.Series.Add(column);
                }
            }
            // Docking is set to the right even though the legend is hidden; it matters only if
            // Visibility is changed later.
            chart.Legend.DockPosition = ChartDock.Right;
            chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Collapsed;
        }
    }
}
