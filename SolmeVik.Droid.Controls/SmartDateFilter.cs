/*
 * Shows a begin–end date range as the view's label and, when tapped, opens a dialog with a
 * range-selecting calendar to change it. Each constructor runs Init, which seeds the range to the
 * current month and wires the click handler. Both date setters rewrite the label, so the label
 * follows the stored fields. Only the dialog's Save button writes the calendar's selection back
 * and raises EditValueChanged. Cancel just closes the dialog.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Syncfusion.Calendar;
using Com.Syncfusion.Calendar.Enums;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.Droid.Controls
{
    public class SmartDateFilter : SmartTextView
    {
        /// <summary>
        /// Raised only from the Save handler, after the dialog closes and both dates have been
        /// assigned; setting BeginDate or EndDate directly does not raise it.
        /// </summary>
        public EventHandler EditValueChanged;
        private DateTime _beginDate, _endDate;

        public SmartDateFilter(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public SmartDateFilter(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
            Init();
        }

        public SmartDateFilter(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
            attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        protected SmartDateFilter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        public DateTime BeginDate
        {
            get { return _beginDate; }
            set
            {
                _beginDate = value;
                UpdateLabel();
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                UpdateLabel();
            }
        }

        private void Init()
        {
            Gravity = GravityFlags.Center;
            // Setting BeginDate first relabels while EndDate is still default(DateTime), so the
            // label is only correct once the next line sets EndDate.
            BeginDate = DateUtils.FirstDayOfMonth(DateTime.Now);
            EndDate = DateUtils.LastDayOfMonth(DateTime.Now);

            Click += OnFilterClick;
        }

        private void OnFilterClick(object sender, EventArgs e)
        {
            OpenDialog();
        }

        public SmartDateFilter(Context context) : base(context)
        {
            Init();
        }

        private void UpdateLabel()
        {
            // Both dates print as year-month-day with a colon between them; the time of day is
            // dropped from the label.
            Text = string.Format("{0:yyyy-MM-dd} : {1:yyyy-MM-dd}", BeginDate, EndDate);
        }

        /// <summary>
        /// Programmatic clicks open the picker here, then the base call runs any attached click
        /// listeners and its result is returned.
        /// </summary>
        public override bool CallOnClick()
        {
            OpenDialog();
            var result = base.CallOnClick();
            return result;
        }

        private void OpenDialog()
        {
            // A new dialog and calendar are built on each open, so selections from an earlier
            // dialog are not reused.
            var dialog = new Dialog(Context);
            dialog.RequestWindowFeature(1);
            dialog.SetContentView(Resource.Layout.ui_dialog_calendar);
            dialog.SetCancelable(true);
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            var cancel = dialog.FindViewById<SmartTextView>(Resource.Id.tvCancel);
            var save = dialog.FindViewById<SmartTextView>(Resource.Id.tvSave);

            SfCalendar sfCalendar = dialog.FindViewById<SfCalendar>(Resource.Id.sfCalendar);

            List<Java.Util.Calendar> calendarList;
            Java.Util.Calendar startDate = Java.Util.Calendar.Instance;
            // Java months are zero-based, hence Month - 1: a .NET month of 3 becomes index 2. Set
            // changes only the date fields, so the time of day stays as taken from
            // Calendar.Instance.
            startDate.Set(BeginDate.Year ,BeginDate.Month - 1, BeginDate.Day);
            Java.Util.Calendar maxDate = Java.Util.Calendar.Instance;
            maxDate.Set(EndDate.Year, EndDate.Month - 1, EndDate.Day);
            MonthViewSettings monthViewSettings = new MonthViewSettings();
            // Seeding the selected range with the two stored endpoints makes the calendar open
            // with the current filter already highlighted.
            calendarList = new List<Java.Util.Calendar>();
            calendarList.Add(startDate);
            calendarList.Add(maxDate);
            monthViewSettings.CurrentMonthBackgroundColor = Color.White;
            monthViewSettings.SelectedDayTextColor = Color.White;
            monthViewSettings.DateSelectionColor = ControlUtils.BrandColor;
            monthViewSettings.TodaySelectionTextColor = Color.Black;
            monthViewSettings.TodaySelectionBackgroundColor = ControlUtils.BrandColor;
            monthViewSettings.TodayTextColor = ControlUtils.BrandColor;
            monthViewSettings.TodayBorderColor = ControlUtils.BrandColor;
            MonthViewLabelSetting monthViewLabelSetting = new MonthViewLabelSetting();
            monthViewLabelSetting.DayLabelSize = 20;
            monthViewLabelSetting.DateLabelSize = 14;
            monthViewLabelSetting.DayFormat = "EEE";
            sfCalendar.HeaderBackgroundColor = ControlUtils.BrandColor;
            sfCalendar.HeaderHeight = 120;
            sfCalendar.HeaderTextSize = 12;
            sfCalendar.HeaderTextColor = Color.White;
            sfCalendar.FirstDayOfWeek = 2;
            sfCalendar.SelectionMode = SelectionMode.RangeSelection;
            sfCalendar.ViewMode = ViewMode.MonthView;
            sfCalendar.ToggleDaySelection = false;
            sfCalendar.NavigationDirection = NavigationDirection.Horizontal;
            sfCalendar.ShowLeadingAndTrailingDays = true;
            sfCalendar.EnableDatesInPast = true;
            sfCalendar.ShowNavigationButtons = true;
            sfCalendar.NavigateToMonthOnInActiveDatesSelection = true;
            // Starts the month view on BeginDate's month rather than on today's month.
            sfCalendar.MoveToDate = startDate;
            ((Android.Views.View) sfCalendar).DrawingCacheEnabled = true;
            ((ViewGroup) sfCalendar).AlwaysDrawnWithCacheEnabled = true;
            sfCalendar.MonthViewSettings = monthViewSettings;
            sfCalendar.NavigationEnable = true;
            sfCalendar.SelectedRange = calendarList;


            save.Click += (a, e) =>
            {
                // The first and last entries of the selection become the new range, and each
                // setter relabels the view. A null selection keeps both dates, but the dialog
                // still closes and EditValueChanged still fires.
                var range = sfCalendar.SelectedRange;
                if (range != null) BeginDate = DateUtils.TimeStampToDateTime(range[0].TimeInMillis);
                if (range != null) EndDate = DateUtils.TimeStampToDateTime(range[range.Count - 1].TimeInMillis);

                dialog.Dismiss();
                EditValueChanged?.Invoke(this, new EventArgs());
            };

            // Cancel only closes the dialog; BeginDate, EndDate and the label stay as they were.
            cancel.Click += (a, e) => { dialog.Dismiss(); };
            dialog.Show();
        }
    }
}
