/*
 * Configures a Syncfusion SfChart in place from a flat list of data objects, binding the X and Y
 * values by property name. DrawChart sets the palette, tooltip and zoom behaviors, the axes and
 * the legend, then adds series by chart type: one pie or 100% stacking-bar series, or one column
 * series per distinct value of a grouping property. DrawBar builds a titled column chart with the
 * same grouping and a bottom-docked legend. Both clear existing series before adding new ones.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Syncfusion.Charts;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.Droid.Controls
{
    public class ChartUtils
    {
        /// <summary>
        /// chartType picks the branch. Pie, Bar and StackingBar100 each add series; any other type
        /// leaves the chart with axes, legend and behaviors but no series, because Series was
        /// cleared earlier. argumentName and valueName are the property names bound to X and Y.
        /// seriesName and isTransposed affect only Bar, and isLabelPercentage only Pie.
        /// </summary>
        public static void DrawChart(SfChart chart, ChartType chartType, string valueName, string argumentName, IList listData, string primaryTitle = "", string secondaryTitle = "", string seriesName = "", bool isTransposed = false, List<Android.Graphics.Color> platteColors = null, float labelRotationAngle = 0f, bool isLabelPercentage = false)
        {
            chart.Title.Enabled = false;
            chart.ColorModel.ColorPalette = ChartColorPalette.Custom;

            // The default five-colour palette is used only when null is passed. A caller's list,
            // even an empty one, is used as given.
            if (platteColors == null)
            {
                platteColors = new List<Android.Graphics.Color>();
                platteColors.Add(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.BrandColor2);
                platteColors.Add(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.BrandColor);
                platteColors.Add(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.SuccessColor);
                platteColors.Add(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.PositiveColor);
                platteColors.Add(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.CriticalColor);
            }

            chart.ColorModel.CustomColors = platteColors;

            ChartTooltipBehavior behavior = new ChartTooltipBehavior();
            // Thousands are grouped and at most two decimals are shown: 1234.5 displays as
            // "1,234.5" and 2.0 as "2". Tooltips, both axes and the data labels share this format.
            string numFormat = "#,##0.##";
            behavior.LabelFormat = numFormat;
            chart.Behaviors.Add(behavior);

            chart.SetBackgroundColor(Android.Graphics.Color.Transparent);
            // Clearing the series makes a repeat call replace the chart's series rather than
            // append to them. Behaviors are not cleared, so each call adds another tooltip and
            // zoom behavior.
            chart.Series.Clear();

            ChartZoomPanBehavior chartZoomPanBehavior = new ChartZoomPanBehavior();
            chartZoomPanBehavior.DoubleTapEnabled = true;
            // Zooming, including double-tap zoom, is limited to the X axis, so value scaling stays
            // fixed.
            chartZoomPanBehavior.ZoomMode = ZoomMode.X;
            chartZoomPanBehavior.ZoomingEnabled = true;
            chart.Behaviors.Add(chartZoomPanBehavior);

            // Arguments are treated as categories on the primary axis, and values go on the
            // numeric secondary axis.
            CategoryAxis primaryAxis = new CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            primaryAxis.LabelStyle.LabelFormat = numFormat;
            primaryAxis.LabelRotationAngle = labelRotationAngle;
            chart.PrimaryAxis = primaryAxis;

            NumericalAxis secondaryAxis = new NumericalAxis();
            secondaryAxis.Title.Text = secondaryTitle;
            secondaryAxis.LabelStyle.LabelFormat = numFormat;
            chart.SecondaryAxis = secondaryAxis;

            chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
            if (chartType == ChartType.Pie)
            {
                // A single slice series covers the whole list. Labels sit inside the slices and
                // show either each slice's percentage or its raw Y value. The series label reuses
                // secondaryTitle.
                PieSeries lineSeries1 = new PieSeries();
                lineSeries1.ItemsSource = listData;
                lineSeries1.XBindingPath = argumentName;
                lineSeries1.YBindingPath = valueName;
                lineSeries1.DataMarker.LabelContent = isLabelPercentage ? LabelContent.Percentage : LabelContent.YValue;
                lineSeries1.DataMarker.LabelStyle.LabelPosition = DataMarkerLabelPosition.Inner;
                lineSeries1.DataMarker.ShowLabel = true;
                lineSeries1.DataMarker.LabelStyle.LabelFormat = numFormat;
                lineSeries1.Label = secondaryTitle;
                lineSeries1.EnableAnimation = true;
                lineSeries1.TooltipEnabled = true;
                chart.Series.Add(lineSeries1);
            }
            else if (chartType == ChartType.Bar)
            {
                // Each item's grouping property is read by reflection and concatenated with an
                // empty string, so null becomes "" and all keys compare as text. Distinct keeps
                // first-seen order: Region values "North", "South", "North" give ["North",
                // "South"], which produces two column series in that order. An empty list yields
                // no series.
                List<string> seriesSource = (from object a in listData select (SolmeVik.FENVOTRO.Utils.ReflectionUtils.GetPropertyValue(a, seriesName) + string.Empty)).Distinct().ToList();

                if (seriesSource != null && seriesSource.Count > 0)
                {
                    foreach (string firstSeriesSource in seriesSource)
                    {
                        ColumnSeries lineSeries1 = new ColumnSeries();
                        // The full list is filtered again for every key with the same string
                        // conversion. As a result, a null value and an empty string land in the
                        // same series.
                        lineSeries1.ItemsSource = (listData as IEnumerable).Cast<object>().Where(a => (SolmeVik.FENVOTRO.Utils.ReflectionUtils.GetPropertyValue(a, seriesName) + string.Empty) == firstSeriesSource).ToList();
                        lineSeries1.XBindingPath = argumentName;
                        lineSeries1.YBindingPath = valueName;
                        lineSeries1.DataMarker.ShowLabel = true;
                        lineSeries1.DataMarker.LabelStyle.LabelFormat = numFormat;
                        lineSeries1.Label = firstSeriesSource;
                        lineSeries1.EnableAnimation = true;
                        lineSeries1.TooltipEnabled = true;
                        // Transposed swaps the axes, which draws the columns as horizontal bars.
                        lineSeries1.Transposed = isTransposed;
                        lineSeries1.VisibilityOnLegend = Com.Syncfusion.Charts.Visibility.Visible;
                        chart.Series.Add(lineSeries1);
                    }
                }
            }
            else if (chartType == ChartType.StackingBar100)
            {
                // Only the bindings are set here. There are no data labels, tooltips or series
                // label, and seriesName is not used.
                StackingBar100Series lineSeries1 = new StackingBar100Series();
                lineSeries1.ItemsSource = listData;
                lineSeries1.XBindingPath = argumentName;
                lineSeries1.YBindingPath = valueName;
                chart.Series.Add(lineSeries1);
            }
        }

        /// <summary>
        /// Unlike DrawChart, this method sets a visible chart title by treating Title as an Android
        /// TextView. It always uses a fixed palette whose fourth colour is WarningColor, and it
        /// adds no zoom behavior or background change.
        /// </summary>
        public static void DrawBar(string chartTitle, string primaryTitle, string seriesName, string valueName, string argumentName, SfChart chart, IList listData)
        {
            ((Android.Widget.TextView)chart.Title).Text = chartTitle;
            ((Android.Widget.TextView)chart.Title).TextAlignment = Android.Views.TextAlignment.Gravity;
            chart.ColorModel.ColorPalette = ChartColorPalette.Custom;
            List<Android.Graphics.Color> platteColors = new List<Android.Graphics.Color>();
            platteColors.Add(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.BrandColor2);
            platteColors.Add(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.BrandColor);
            platteColors.Add(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.SuccessColor);
            platteColors.Add(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.WarningColor);
            platteColors.Add(SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.CriticalColor);
            chart.ColorModel.CustomColors = platteColors;
            ChartTooltipBehavior behavior = new ChartTooltipBehavior();
            string numFormat = "#,##0.##";
            behavior.LabelFormat = numFormat;
            chart.Behaviors.Add(behavior);
            chart.Series.Clear();

            CategoryAxis primaryAxis = new CategoryAxis();
            primaryAxis.Title.Text = primaryTitle;
            chart.PrimaryAxis = primaryAxis;

            NumericalAxis secondaryAxis = new NumericalAxis();
            secondaryAxis.Title.BackgroundColor = Android.Graphics.Color.Blue;
            secondaryAxis.LabelStyle.LabelFormat = numFormat;
            chart.SecondaryAxis = secondaryAxis;

            chart.Legend.Visibility = Com.Syncfusion.Charts.Visibility.Visible;
            chart.Legend.DockPosition = ChartDock.Bottom;

            // Grouping works the same way as in DrawChart's Bar branch: one column series per
            // distinct string form of the seriesName property, in first-seen order.
            List<string> seriesSource = (from object a in listData select (ReflectionUtils.GetPropertyValue(a, seriesName) + string.Empty)).Distinct().ToList();

            if (seriesSource != null && seriesSource.Count > 0)
            {
                foreach (string firstSeriesSource in seriesSource)
                {
                    ColumnSeries lineSeries1 = new ColumnSeries();
                    lineSeries1.ItemsSource = (listData as IEnumerable).Cast<object>().Where(a => (ReflectionUtils.GetPropertyValue(a, seriesName) + string.Empty) == firstSeriesSource).ToList();
                    lineSeries1.XBindingPath = argumentName;
                    lineSeries1.YBindingPath = valueName;
                    // ShowLabel is false, so the outer label position and format apply only if
                    // labels are turned on later. Until then, values appear only through tooltips.
                    lineSeries1.DataMarker.LabelStyle.LabelPosition = DataMarkerLabelPosition.Outer;
                    lineSeries1.DataMarker.ShowLabel = false;
                    lineSeries1.DataMarker.LabelStyle.LabelFormat = numFormat;
                    lineSeries1.Label = firstSeriesSource;
                    lineSeries1.EnableAnimation = true;
                    lineSeries1.TooltipEnabled = true;
                    chart.Series.Add(lineSeries1);
                }
            }
        }
    }
}
