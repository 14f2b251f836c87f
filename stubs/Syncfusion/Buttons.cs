// Stands in for Syncfusion.Android.Buttons (SfSegmentedControl) of the Syncfusion Xamarin.Android controls (a paid
// package that is not served): the segmented control keeps its items and selected index; setting SelectedIndex (the
// host or a test does it as a tap on a segment) raises SelectionChanged.
using System;
using System.Collections;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Syncfusion.Android.Buttons
{
    public enum SegmentDisplayMode { Text, Image, ImageWithText }
    public enum SelectionIndicatorPosition { Top, Bottom, Fill }

    public partial class SfSegmentedControl : ViewGroup
    {
        int selectedIndex = -1;

        public SfSegmentedControl(Context context) : base(context) { }
        public SfSegmentedControl(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public SegmentDisplayMode DisplayMode { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color FontColor { get; set; }
        public float FontSize { get; set; }
        public Color DisabledTextColor { get; set; }
        public Color SelectionTextColor { get; set; }
        public Color SegmentBorderColor { get; set; }
        public float SegmentCornerRadius { get; set; }
        public float SegmentPadding { get; set; }
        public double SegmentWidth { get; set; }
        public double SegmentHeight { get; set; }
        public float SegmentBorderThickness { get; set; }
        public int VisibleSegmentsCount { get; set; }
        public SelectionIndicatorSettings SelectionIndicatorSettings { get; set; } = new SelectionIndicatorSettings();
        /// <summary>The segments (SfSegmentItems or plain texts).</summary>
        public IEnumerable ItemsSource { get; set; }

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (selectedIndex == value) return;
                selectedIndex = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(value));
            }
        }
    }

    public partial class SfSegmentItem : Java.Lang.Object
    {
        public string Text { get; set; }
        public override string ToString() => Text;
    }

    public partial class SelectionIndicatorSettings : Java.Lang.Object
    {
        public Color Color { get; set; }
        public float CornerRadius { get; set; }
        public float StrokeThickness { get; set; }
        public SelectionIndicatorPosition Position { get; set; }
    }

    public partial class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(int index) { Index = index; }
        public int Index { get; }
    }
}
