// Stands in for Com.Syncfusion.Charts of the Syncfusion Xamarin.Android controls (a paid package that is not served):
// a chart keeps its title, axes, legend, behaviours and series; each series lists its points (DataPoints) read from
// its items source through the binding paths. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Syncfusion.Charts
{
    /// <summary>
    /// Works as plain property holders, and any change to the Series collection posts
    /// SeriesRendered to the main thread rather than raising it after a drawing pass. Each read of
    /// a series' DataPoints builds a fresh list by reflecting the public properties named by
    /// XBindingPath and YBindingPath on each ItemsSource item. A missing property, empty path or
    /// null item yields a null X value and a Y of 0. An ItemsSource that is not enumerable gives an
    /// empty list.
    /// </summary>
    public enum Visibility { Visible, Collapsed }
    public enum ChartColorPalette { Metro, Custom }
    public enum ZoomMode { X, Y, Xy }
    public enum ChartDock { Bottom, Left, Right, Top }
    public enum LabelContent { YValue, Percentage }
    public enum DataMarkerLabelPosition { Auto, Inner, Outer }

    public partial class SfChart : ViewGroup
    {
        public SfChart(Context context) : base(context) { Title = new ChartTitle(context); Series.CollectionChanged += (s, e) => Rendered(); }
        public SfChart(Context context, IAttributeSet attrs) : base(context, attrs) { Title = new ChartTitle(context); Series.CollectionChanged += (s, e) => Rendered(); }

        /// <summary>Raised after the series are drawn (here: once the UI work that changed them is done).</summary>
        public event EventHandler SeriesRendered;
        void Rendered() => Android.StandIn.MainThread.Post(() => SeriesRendered?.Invoke(this, EventArgs.Empty));

        public ChartTitle Title { get; set; }
        public ChartColorModel ColorModel { get; set; } = new ChartColorModel();
        public ObservableCollection<ChartBehavior> Behaviors { get; } = new ObservableCollection<ChartBehavior>();
        public ObservableCollection<ChartSeries> Series { get; } = new ObservableCollection<ChartSeries>();
        public ChartAxis PrimaryAxis { get; set; }
        public ChartAxis SecondaryAxis { get; set; }
        public ChartLegend Legend { get; set; } = new ChartLegend();
    }

    public partial class ChartTitle : TextView
    {
        public ChartTitle(Context context) : base(context) { }
    }

    public partial class ChartColorModel : Java.Lang.Object
    {
        public ChartColorPalette ColorPalette { get; set; }
        public IList<Color> CustomColors { get; set; }
    }

    public partial class ChartLegend : Java.Lang.Object
    {
        public Visibility Visibility { get; set; } = Visibility.Collapsed;
        public ChartDock DockPosition { get; set; }
    }

    public partial class ChartBehavior : Java.Lang.Object { }

    public partial class ChartTooltipBehavior : ChartBehavior
    {
        public string LabelFormat { get; set; }
    }

    public partial class ChartZoomPanBehavior : ChartBehavior
    {
        public bool DoubleTapEnabled { get; set; }
        public ZoomMode ZoomMode { get; set; } = ZoomMode.Xy;
        public bool ZoomingEnabled { get; set; } = true;
    }

    public partial class ChartAxisTitle : Java.Lang.Object
    {
        public string Text { get; set; }
        public Color BackgroundColor { get; set; }
    }

    public partial class ChartAxisLabelStyle : Java.Lang.Object
    {
        public string LabelFormat { get; set; }
    }

    public partial class ChartAxis : Java.Lang.Object
    {
        public ChartAxisTitle Title { get; set; } = new ChartAxisTitle();
        public ChartAxisLabelStyle LabelStyle { get; set; } = new ChartAxisLabelStyle();
        public double LabelRotationAngle { get; set; }
    }

    public partial class CategoryAxis : ChartAxis { }

    public partial class RangeAxisBase : ChartAxis
    {
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
    }

    public partial class NumericalAxis : RangeAxisBase { }

    public partial class ChartDataMarkerLabelStyle : Java.Lang.Object
    {
        public DataMarkerLabelPosition LabelPosition { get; set; }
        public string LabelFormat { get; set; }
    }

    public partial class ChartDataMarker : Java.Lang.Object
    {
        public LabelContent LabelContent { get; set; }
        public bool ShowLabel { get; set; }
        public ChartDataMarkerLabelStyle LabelStyle { get; set; } = new ChartDataMarkerLabelStyle();
    }

    public partial class ChartDataPoint : Java.Lang.Object
    {
        public ChartDataPoint(object xValue, double yValue) { XValue = xValue; YValue = yValue; }
        public object XValue { get; }
        public double YValue { get; }
    }

    public partial class ChartSeries : Java.Lang.Object
    {
        public object ItemsSource { get; set; }
        public string XBindingPath { get; set; }
        public string YBindingPath { get; set; }
        public string Label { get; set; }
        public bool EnableAnimation { get; set; }
        public bool TooltipEnabled { get; set; }
        public Visibility VisibilityOnLegend { get; set; }
        public ChartDataMarker DataMarker { get; set; } = new ChartDataMarker();
        public Color Color { get; set; }

        /// <summary>The series' points: (XBindingPath, YBindingPath) of each item of ItemsSource.</summary>
        public List<ChartDataPoint> DataPoints => (ItemsSource as IEnumerable)?.Cast<object>()
            .Select(item => new ChartDataPoint(Read(item, XBindingPath), Convert.ToDouble(Read(item, YBindingPath) ?? 0, CultureInfo.InvariantCulture)))
            .ToList() ?? new List<ChartDataPoint>();

        static object Read(object item, string path) =>
            item == null || string.IsNullOrEmpty(path) ? null : item.GetType().GetProperty(path)?.GetValue(item);
    }

    public partial class CartesianSeries : ChartSeries
    {
        public bool Transposed { get; set; }
    }

    public partial class PieSeries : ChartSeries { }
    public partial class ColumnSeries : CartesianSeries { }
    public partial class PolarSeries : ChartSeries { }
    public partial class RadarSeries : PolarSeries { }
    public partial class StackingBar100Series : CartesianSeries { }
}
