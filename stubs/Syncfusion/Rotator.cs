// Stands in for Com.Syncfusion.Rotator and Com.Syncfusion.Carousel of the Syncfusion Xamarin.Android controls (a paid
// package that is not served): each keeps its items; the items' views are its children (all of them, nothing scrolls).
// Input from the host or a test: PerformTap(index) selects the item and raises ItemTapped.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Com.Syncfusion.Rotator
{
    public enum NavigationDirection { Horizontal, Vertical }

    public partial class SfRotator : ViewGroup
    {
        IList<SfRotatorItem> dataSource;
        public SfRotator(Context context) : base(context) { }
        public SfRotator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool EnableAutoPlay { get; set; }
        public bool EnableLooping { get; set; }
        public bool EnableSwiping { get; set; }
        public int NavigationDelay { get; set; }
        public NavigationDirection NavigationDirection { get; set; }
        public int SelectedIndex { get; set; }
        public event EventHandler ItemTapped;
        public IList<SfRotatorItem> DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                SelectedIndex = 0;
                RemoveAllViews();
                foreach (var item in value ?? new List<SfRotatorItem>())
                    if (item.Content != null) { (item.Content.Parent as ViewGroup)?.RemoveView(item.Content); AddView(item.Content); }
            }
        }
        public void PerformTap(int index)
        {
            if (dataSource == null || index < 0 || index >= dataSource.Count) throw new ArgumentOutOfRangeException(nameof(index));
            SelectedIndex = index;
            ItemTapped?.Invoke(this, EventArgs.Empty);
        }
    }

    public partial class SfRotatorItem : Java.Lang.Object
    {
        public SfRotatorItem(Context context) { }
        public View Content { get; set; }
    }
}

namespace Com.Syncfusion.Carousel
{
    public partial class SfCarousel : ViewGroup
    {
        IList<SfCarouselItem> dataSource;
        public SfCarousel(Context context) : base(context) { }
        public SfCarousel(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int ItemWidth { get; set; } = 150;
        public int ItemHeight { get; set; } = 150;
        public float ScaleOffset { get; set; }
        public int SelectedIndex { get; set; }
        public IList<SfCarouselItem> DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                RemoveAllViews();
                foreach (var item in value ?? new List<SfCarouselItem>())
                    if (item.ContentView != null) { (item.ContentView.Parent as ViewGroup)?.RemoveView(item.ContentView); AddView(item.ContentView); }
            }
        }
    }

    public partial class SfCarouselItem : Java.Lang.Object
    {
        public SfCarouselItem(Context context) { }
        public View ContentView { get; set; }
    }
}
