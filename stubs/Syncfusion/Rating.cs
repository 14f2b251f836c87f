// Stands in for Com.Syncfusion.Rating of the Syncfusion Xamarin.Android controls (a paid package that is not served):
// the rating keeps its value and settings. Input from the host or a test: PerformTap(n) taps the n-th star (1 = the first).
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Com.Syncfusion.Rating
{
    public enum Precision { Standard, Half, Exact }
    public enum TooltipPlacement { None, TopLeft, BottomRight }

    public partial class SfRating : View
    {
        double value;
        public SfRating(Context context) : base(context) { }
        public SfRating(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int ItemCount { get; set; } = 5;
        public int ItemSize { get; set; }
        public int ItemSpacing { get; set; }
        public Precision Precision { get; set; }
        public int TooltipPrecision { get; set; }
        public TooltipPlacement TooltipPlacement { get; set; }
        public bool ReadOnly { get; set; }
        public double Value
        {
            get => value;
            set { this.value = value; ValueChanged?.Invoke(this, EventArgs.Empty); }
        }
        public event EventHandler ValueChanged;
        /// <summary>The stars chosen, as the screen print shows them.</summary>
        public string Text => value + "/" + ItemCount;
        public void PerformTap(int star) { if (!ReadOnly && Enabled) Value = Math.Min(star, ItemCount); }
    }
}
