// Stands in for Com.Syncfusion.Calendar of the Syncfusion Xamarin.Android controls (a paid package that is not served):
// the calendar keeps its settings and the selected range (the host or a test types the dates a user would pick: Text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Com.Syncfusion.Calendar.Enums;

namespace Com.Syncfusion.Calendar.Enums
{
    public enum SelectionMode { SingleSelection, RangeSelection }
    public enum ViewMode { MonthView, YearView }
    public enum NavigationDirection { Horizontal, Vertical }
}

namespace Com.Syncfusion.Calendar
{
    public partial class SfCalendar : ViewGroup
    {
        public SfCalendar(Context context) : base(context) { }
        public SfCalendar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Color HeaderBackgroundColor { get; set; }
        public int HeaderHeight { get; set; }
        public float HeaderTextSize { get; set; }
        public Color HeaderTextColor { get; set; }
        public int FirstDayOfWeek { get; set; } = 1;
        public SelectionMode SelectionMode { get; set; }
        public ViewMode ViewMode { get; set; }
        public bool ToggleDaySelection { get; set; }
        public NavigationDirection NavigationDirection { get; set; }
        public bool ShowLeadingAndTrailingDays { get; set; }
        public bool EnableDatesInPast { get; set; } = true;
        public bool ShowNavigationButtons { get; set; }
        public bool NavigateToMonthOnInActiveDatesSelection { get; set; }
        public bool NavigationEnable { get; set; } = true;
        public Java.Util.Calendar MoveToDate { get; set; }
        public MonthViewSettings MonthViewSettings { get; set; } = new MonthViewSettings();
        /// <summary>The picked dates, first to last.</summary>
        public List<Java.Util.Calendar> SelectedRange { get; set; }
        /// <summary>The picked dates as typed (host input): one date, or the first and last of a range (yyyy-MM-dd).</summary>
        public string Text
        {
            get => string.Join(" ", SelectedRange?.Select(d => d.DateTime.ToString("yyyy-MM-dd")) ?? new string[0]);
            set => SelectedRange = value.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(d => new Java.Util.Calendar { DateTime = DateTime.ParseExact(d, "yyyy-MM-dd", CultureInfo.InvariantCulture) }).ToList();
        }
    }

    public partial class MonthViewSettings : Java.Lang.Object
    {
        public Color CurrentMonthBackgroundColor { get; set; }
        public Color SelectedDayTextColor { get; set; }
        public Color DateSelectionColor { get; set; }
        public Color TodaySelectionTextColor { get; set; }
        public Color TodaySelectionBackgroundColor { get; set; }
        public Color TodayTextColor { get; set; }
        public Color TodayBorderColor { get; set; }
    }

    public partial class MonthViewLabelSetting : Java.Lang.Object
    {
        public int DayLabelSize { get; set; }
        public int DateLabelSize { get; set; }
        public string DayFormat { get; set; }
    }
}
