/*
 * Builds a horizontal date-range filter on Android. It has a combo box of range types (today, a
 * week, by year, by quarter, between two dates and so on), plus a year combo, a month-or-quarter
 * combo and a begin/end date picker, which are shown or hidden according to the chosen type.
 * Picking a type runs onDateTypeChanged, which lays out the visible controls and writes a computed
 * begin and end date into mCustomDate. Picking a year, month or quarter runs setValue, which
 * recomputes the range from those combos. mCustomDate holds the range that BeginDate, EndDate and
 * GetValue read back, and both paths end by raising ValueChanged.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Syncfusion.Android.ComboBox;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeVik.Droid.Controls.Interfaces;

namespace SolmeVik.Droid.Controls
{
    /// <summary>
    /// Огноо сонгоход ашигладаг хэсэг
    /// </summary>
    public class SmartDateView : LinearLayout, IFilterControl
    {
        /// <summary>
        /// Context passed to the constructor; used to build each child view and to look up
        /// drawables and show errors.
        /// </summary>
        Context mContext;
        /// <summary>
        /// Inner horizontal row that holds all four child controls in order: type, year,
        /// month/quarter, custom dates.
        /// </summary>
        private LinearLayout mDateViewLayout;
        /// <summary>
        /// Range-type selector; its selected ControlModel.Id is the string that every branch in
        /// onDateTypeChanged and setValue compares against.
        /// </summary>
        private SmartComboBox mDateTypeListCbo;
        /// <summary>
        /// Year selector, visible only for the Year, Month and Quarter types; its Id string is
        /// parsed with Convert.ToInt32 in setValue.
        /// </summary>
        private SmartComboBox mYearListCbo;
        /// <summary>
        /// Shared by the Month and Quarter types; onDateTypeChanged swaps its DataSource between
        /// the 12-month list and the 4-quarter list.
        /// </summary>
        private SmartComboBox mMonthQuarterListCbo;
        /// <summary>
        /// Holds the current begin and end dates for every type, not only for Between; for other
        /// types it is hidden and disabled but still written to.
        /// </summary>
        private SmartDateFilter mCustomDate;

        //EventHandler for callback. 
        public event EventHandler ValueChanged;
        /// <summary>
        /// Backing field for DateTypeSelectedIndex.
        /// </summary>
        int mDateTypeSelectedIndex = 0;

        /// <summary>
        /// Position in getDateFilterTypeList, not a ViewOrder value, e.g. 1 selects Today and 0
        /// selects Between. It is read only inside Create_Controls, so setting it after
        /// construction has no effect on the shown code.
        /// </summary>
        public int DefaultIndex = 0;

        /// <summary>
        /// Эхлэх огноо
        /// </summary>
        public DateTime BeginDate
        {
            // Returns the date part only, so any time of day stored in mCustomDate is dropped.
            get
            {
                return mCustomDate.BeginDate.Date;
            }
            set
            {
                // Strips the time before storing, so a value with 23:59 is kept as midnight of
                // that day.
                mCustomDate.BeginDate = value.Date;
            }
        }
        /// <summary>
        /// Дуусах огноо
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                // Date part only, same as BeginDate; callers get midnight of the last day, not its
                // end.
                return mCustomDate.EndDate.Date;
            }
            set
            {
                // Time of day is discarded before storing.
                mCustomDate.EndDate = value.Date;
            }
        }
        /// <summary>
        /// Default огноо сонгох төрлийн(Өнөөдөр, Маргааш, Энэ сар гэх мэт) id утга буцаана.
        /// </summary>
        public string DateFilterType
        {
            get
            {
                // The result is overwritten on the next line.
                var result = "";
                // Casts the selected item to ControlModel; if nothing is selected this throws
                // NullReferenceException. Appending string.Empty turns a null Id into "".
                result = ((ControlModel)mDateTypeListCbo.SelectedItem).Id + string.Empty;
                return result;
            }
            set
            {
                // A value that matches no Id in the list leaves item null and the call is ignored
                // silently.
                var item = getDateFilterTypeList().Where(t => t.Id == value).FirstOrDefault();
                // Skipping an unchanged type avoids recomputing the range, and so keeps a
                // user-edited Between range and avoids raising ValueChanged again.
                if (item != null && value != ((ControlModel)mDateTypeListCbo.SelectedItem).Id)
                {
                    mDateTypeListCbo.SelectedItem = item;
                    mDateTypeListCbo.Text = item.Name;
                    // Called directly so the layout and dates update in step with the new
                    // selection.
                    onDateTypeChanged();
                }
            }
        }
        /// <summary>
        /// Default огноо сонгох төрлийн(Өнөөдөр, Маргааш, Энэ сар гэх мэт) мэдээлэл харуулах утга буцаана.
        /// </summary>
        public string DateFilterTypeDesc
        {
            get
            {
                var result = "";
                // Returns the display Name of the selected type; throws if no item is selected.
                result = ((ControlModel)mDateTypeListCbo.SelectedItem).Name;
                return result;
            }

        }

        public int DateTypeSelectedIndex { get => mDateTypeSelectedIndex; set => mDateTypeSelectedIndex = value; }

        /// <summary>
        /// Layout-inflation constructor; DefaultIndex keeps its initializer value 0, so the view
        /// starts on Between.
        /// </summary>
        public SmartDateView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            mContext = context;
            Create_Controls();
        }

        /// <summary>
        /// Code constructor; DefaultIndex must be set before Create_Controls because that method
        /// reads it to choose the initial type.
        /// </summary>
        public SmartDateView(Context context, int defaultIndex = 0) : base(context)
        {
            mContext = context;
            DefaultIndex = defaultIndex;
            Create_Controls();
        }

        private void Create_Controls()
        {
            // The outer view only wraps mDateViewLayout; the children sit in that inner row.
            Orientation = Android.Widget.Orientation.Horizontal;
            mDateViewLayout = new LinearLayout(mContext);
            // -1 is the Android MATCH_PARENT constant for both width and height.
            mDateViewLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);
            mDateViewLayout.SetGravity(GravityFlags.CenterVertical);
            this.AddView(mDateViewLayout);

            mDateTypeListCbo = new SmartComboBox(base.Context);
            // Weight 1 lets the type combo take the width left over after the fixed 200-pixel year
            // and month combos.
            mDateTypeListCbo.LayoutParameters = new LinearLayout.LayoutParams(-1, -1, 1f);
            mDateTypeListCbo.SetPadding(0, 10, 0, 0);
            mDateTypeListCbo.FontSize = 14f;
            mDateTypeListCbo.DisplayMemberPath = "Name";
            mDateTypeListCbo.SelectedValuePath = "Id";
            mDateTypeListCbo.DataSource = getDateFilterTypeList();
            // DefaultIndex must be 0–17, since the type list has 18 entries; anything else throws
            // ArgumentOutOfRangeException. Construction does not call onDateTypeChanged, so the
            // visibilities set below stay until the type first changes.
            mDateTypeListCbo.SelectedItem = getDateFilterTypeList()[DefaultIndex];
            mDateTypeListCbo.Text = ((ControlModel)mDateTypeListCbo.SelectedItem).Name;
            mDateTypeListCbo.MaximumDropDownHeight = 350;
            mDateTypeListCbo.SelectionChanged += SelectionChanged_mDateTypeListCbo;
            mDateViewLayout.AddView(mDateTypeListCbo);

            mYearListCbo = new SmartComboBox(mContext);
            LinearLayout.LayoutParams monthLayout = new LinearLayout.LayoutParams(200, -1);
            monthLayout.SetMargins(10, 0, 0, 0);
            mYearListCbo.LayoutParameters = monthLayout;
            mYearListCbo.SetPadding(0, 10, 0, 0);
            mYearListCbo.FontSize = 14f;
            mYearListCbo.DisplayMemberPath = "Name";
            mYearListCbo.SelectedValuePath = "Id";
            mYearListCbo.MaximumDropDownHeight = 350;
            mYearListCbo.DataSource = getDateYearList();
            // Looks up the current year by its Id string. The year list always runs up to the next
            // year, so this finds a match whenever the clock is at 2021 or later; otherwise
            // SelectedItem is null and the next line throws.
            mYearListCbo.SelectedItem = getDateYearList().Where(t => t.Id == System.DateTime.Now.Year.ToString() + string.Empty).FirstOrDefault();
            mYearListCbo.Text = ((ControlModel)mYearListCbo.SelectedItem).Name;
            mYearListCbo.SelectionChanged += SelectionChanged_mYearListCbo;
            mDateViewLayout.AddView(mYearListCbo);

            mMonthQuarterListCbo = new SmartComboBox(mContext);
            LinearLayout.LayoutParams month_quarterLayout = new LinearLayout.LayoutParams(200, -1);
            month_quarterLayout.SetMargins(10, 0, 0, 0);
            mMonthQuarterListCbo.LayoutParameters = month_quarterLayout;
            mMonthQuarterListCbo.SetPadding(0, 10, 0, 0);
            mMonthQuarterListCbo.FontSize = 14f;
            mMonthQuarterListCbo.DisplayMemberPath = "Name";
            mMonthQuarterListCbo.SelectedValuePath = "Id";
            mMonthQuarterListCbo.MaximumDropDownHeight = 350;
            mMonthQuarterListCbo.DataSource = getDateMonthList();
            // Preselects the current month, e.g. "3" in March; the month Ids are unpadded, so
            // ToString matches directly.
            mMonthQuarterListCbo.SelectedItem = getDateMonthList().Where(t => t.Id == System.DateTime.Now.Month.ToString() + string.Empty).FirstOrDefault();
            mMonthQuarterListCbo.Text = ((ControlModel)mMonthQuarterListCbo.SelectedItem).Name;
            mMonthQuarterListCbo.SelectionChanged += SelectionChanged_mMonthQuarterListCbo;
            mDateViewLayout.AddView(mMonthQuarterListCbo);

            mCustomDate = new SmartDateFilter(mContext);
            LinearLayout.LayoutParams dateFilterLayout = new LinearLayout.LayoutParams(-1, -1);
            dateFilterLayout.SetMargins(10, 0, 0, 0);
            mCustomDate.LayoutParameters = dateFilterLayout;
            ((View)mCustomDate).SetBackgroundResource(ResourcesUtils.GetIdentifier(mContext, "back_combobox", "drawable"));
            mCustomDate.Gravity = GravityFlags.Center;
            mCustomDate.BeginDate = System.DateTime.Now;
            mCustomDate.EndDate = System.DateTime.Now;
            // Hidden at start regardless of DefaultIndex; only onDateTypeChanged makes it visible.
            mCustomDate.Visibility = ViewStates.Gone;
            // Both ends start at now, time included; the public getters strip the time.
            mCustomDate.BeginDate = mCustomDate.EndDate = System.DateTime.Now;
            ((View)mCustomDate).Enabled = false;
            mDateViewLayout.AddView(mCustomDate);
        }

        /// <summary>
        /// Month or quarter picked by the user: stores the item, then recomputes the range through
        /// setValue.
        /// </summary>
        private void SelectionChanged_mMonthQuarterListCbo(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Writes the event's value back as the selection so setValue reads the new item
                // rather than a stale one.
                mMonthQuarterListCbo.SelectedItem = (ControlModel) e.Value;
                setValue();
            }
            catch (Exception ex)
            {
                // Any exception from setValue is shown to the user instead of propagating out of
                // the event handler.
                UserInterfaceUtils.ShowError(mContext, ex, "Үйлдэл хийх боломжгүй байна.");
            }
            finally
            {
                // Runs whether or not setValue threw.
                UserInterfaceUtils.CloseLoading();
            }
        }


        /// <summary>
        /// Year picked: same flow as the month handler, and the range is rebuilt for whichever of
        /// Year, Month or Quarter is active.
        /// </summary>
        private void SelectionChanged_mYearListCbo(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                mYearListCbo.SelectedItem = (ControlModel) e.Value;
                setValue();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(mContext, ex, "Үйлдэл хийх боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Type picked: all layout and range logic lives in onDateTypeChanged, which is shared with
        /// the DateFilterType setter.
        /// </summary>
        private void SelectionChanged_mDateTypeListCbo(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                onDateTypeChanged();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(mContext, ex, "Үйлдэл хийх боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        /// <summary>
        /// Огноо сонгох төрөл өөрчлөгдөх үед. Төрлөөсөө хамаарч бусад хяналтуудыг ашиглах боломжтой байдлаар харагдуулна.
        /// </summary>
        private void onDateTypeChanged()
        {
            // Every later comparison re-reads DateFilterType, which casts the selected item each
            // time.
            mCustomDate.Visibility = DateFilterType == "Between" ? ViewStates.Visible : ViewStates.Gone;
            mCustomDate.Enabled = DateFilterType == "Between";
            // The year combo is shown for Year, Month and Quarter; the month/quarter combo only
            // for Month and Quarter.
            mYearListCbo.Visibility = (DateFilterType == "Year" || DateFilterType == "Month" || DateFilterType == "Quarter") ? ViewStates.Visible : ViewStates.Gone;
            mMonthQuarterListCbo.Visibility = (DateFilterType == "Month" || DateFilterType == "Quarter") ? ViewStates.Visible : ViewStates.Gone;
            if (mMonthQuarterListCbo.Visibility != ViewStates.Gone)
            {
                // Cleared before rebinding so the combo drops the previous list; month Ids 1–4 and
                // quarter Ids 1–4 are equal strings, so only this swap tells them apart.
                mMonthQuarterListCbo.DataSource = null;
                if (DateFilterType == "Quarter")
                    mMonthQuarterListCbo.DataSource = getDateMonthQuarterList();
                else
                    mMonthQuarterListCbo.DataSource = getDateMonthList();
            }

            var today = System.DateTime.Now.Date;

            if (DateFilterType == "Between")
            {
                mCustomDate.Visibility = ViewStates.Visible;
                // Between gives the type combo a fixed 400-pixel width and lets the date picker
                // take the rest with weight 1.
                mDateTypeListCbo.LayoutParameters = new LinearLayout.LayoutParams(400, -1);
                LinearLayout.LayoutParams dateFilterLayout = new LinearLayout.LayoutParams(-1, -1, 1f);
                dateFilterLayout.SetMargins(10, 0, 0, 0);
                mCustomDate.LayoutParameters = dateFilterLayout;
            }
            else if (DateFilterType == "Year")
            {
                mCustomDate.Visibility = ViewStates.Gone;
                mYearListCbo.Visibility = ViewStates.Visible;
                // Applies the same drawable that mCustomDate uses.
                mYearListCbo.SetBackgroundResource(ResourcesUtils.GetIdentifier(mContext, "back_combobox", "drawable"));
                mDateTypeListCbo.LayoutParameters = new LinearLayout.LayoutParams(-1, -1, 1f);
                LinearLayout.LayoutParams yearLayout = new LinearLayout.LayoutParams(200, -1);
                yearLayout.SetMargins(10, 0, 0, 0);
                mYearListCbo.LayoutParameters = yearLayout;
            }
            else if (DateFilterType == "Quarter" || DateFilterType == "Month")
            {
                mCustomDate.Visibility = ViewStates.Gone;
                mYearListCbo.Visibility = ViewStates.Visible;
                mMonthQuarterListCbo.Visibility = ViewStates.Visible;
                mDateTypeListCbo.LayoutParameters = new LinearLayout.LayoutParams(-1, -1, 1f);
                LinearLayout.LayoutParams yearLayout = new LinearLayout.LayoutParams(200, -1);
                yearLayout.SetMargins(10, 0, 0, 0);
                mYearListCbo.LayoutParameters = yearLayout;
                LinearLayout.LayoutParams month_quarterLayout = new LinearLayout.LayoutParams(200, -1);
                month_quarterLayout.SetMargins(10, 0, 0, 0);
                mMonthQuarterListCbo.LayoutParameters = month_quarterLayout;
            }
            else
            {
                // Simple types (Today, ThisWeek, All, etc.) show only the type combo, stretched to
                // full width.
                mCustomDate.Visibility = ViewStates.Gone;
                mDateTypeListCbo.LayoutParameters = new LinearLayout.LayoutParams(-1, -1, 1f);
            }

            // Between keeps whatever range the previous type computed, so switching from ThisMonth
            // to Between starts the editor on this month. Begin year 1900 is the mark left by All,
            // and in that case the range resets to today instead.
            if (DateFilterType == "Today" || (DateFilterType == "Between" && mCustomDate.BeginDate.Year == 1900))
            {
                mCustomDate.BeginDate = today;
                mCustomDate.EndDate = today;
            }
            else if (DateFilterType == "Yesterday")
            {
                mCustomDate.BeginDate = today.AddDays(-1);
                mCustomDate.EndDate = today.AddDays(-1);
            }
            else if (DateFilterType == "BeforeYesterday")
            {
                mCustomDate.BeginDate = today.AddDays(-2);
                mCustomDate.EndDate = today.AddDays(-2);
            }
            else if (DateFilterType == "Tomorrow")
            {
                mCustomDate.BeginDate = today.AddDays(1);
                mCustomDate.EndDate = today.AddDays(1);
            }
            else if (DateFilterType == "ThisWeek")
            {
                // Begin and end are the bounds DateUtils gives for the week containing today.
                mCustomDate.BeginDate = DateUtils.FirstDayOfWeek(today);
                mCustomDate.EndDate = DateUtils.LastDayOfWeek(today);
            }
            else if (DateFilterType == "LastWeek")
            {
                // LastWeek shifts both of this week's bounds 7 days back.
                mCustomDate.BeginDate = DateUtils.FirstDayOfWeek(today).AddDays(-7);
                mCustomDate.EndDate = DateUtils.LastDayOfWeek(today).AddDays(-7);
            }
            else if (DateFilterType == "PrevWeek")
            {
                // PrevWeek shifts this week's bounds 7 days forward, giving the following week.
                mCustomDate.BeginDate = DateUtils.FirstDayOfWeek(today).AddDays(7);
                mCustomDate.EndDate = DateUtils.LastDayOfWeek(today).AddDays(7);
            }
            else if (DateFilterType == "ThisMonth")
            {
                mCustomDate.BeginDate = DateUtils.FirstDayOfMonth(today);
                mCustomDate.EndDate = DateUtils.LastDayOfMonth(today);
            }
            else if (DateFilterType == "LastMonth")
            {
                // Begin shifts the first of this month back one month; end takes the last day of
                // the month of today minus one month. From the 31st, AddMonths(-1) clamps to the
                // last valid day of the prior month, so that month is still the one chosen.
                mCustomDate.BeginDate = DateUtils.FirstDayOfMonth(today).AddMonths(-1);
                mCustomDate.EndDate = DateUtils.LastDayOfMonth(today.AddMonths(-1));
            }
            else if (DateFilterType == "PrevMonth")
            {
                // PrevMonth yields the next month's range, built the same way as LastMonth but
                // with +1.
                mCustomDate.BeginDate = DateUtils.FirstDayOfMonth(today).AddMonths(1);
                mCustomDate.EndDate = DateUtils.LastDayOfMonth(today.AddMonths(1));
            }
            else if (DateFilterType == "ThisYear")
            {
                mCustomDate.BeginDate = DateUtils.FirstDayOfYear(today.Year);
                mCustomDate.EndDate = DateUtils.LastDayOfYear(today.Year);
            }
            else if (DateFilterType == "LastYear")
            {
                mCustomDate.BeginDate = DateUtils.FirstDayOfYear(today.AddYears(-1).Year);
                mCustomDate.EndDate = DateUtils.LastDayOfYear(today.AddYears(-1).Year);
            }
            else if (DateFilterType == "PrevYear")
            {
                // PrevYear yields next year's range.
                mCustomDate.BeginDate = DateUtils.FirstDayOfYear(today.AddYears(1).Year);
                mCustomDate.EndDate = DateUtils.LastDayOfYear(today.AddYears(1).Year);
            }
            else if (DateFilterType == "All")
            {
                // Begin is the first day of 1900 and end the first day of 2100; the 1900 year is
                // what the Between branch above checks for.
                mCustomDate.BeginDate = DateUtils.FirstDayOfYear(1900);
                mCustomDate.EndDate = DateUtils.FirstDayOfYear(2100);
            }
            else if (DateFilterType == "Year")
            {
                mYearListCbo.SetBackgroundResource(ResourcesUtils.GetIdentifier(mContext, "back_combobox", "drawable"));
                // Resets the year combo to the current year on every switch to Year, discarding an
                // earlier year choice.
                mYearListCbo.SelectedItem = getDateYearList().Where(t => t.Id == today.Year.ToString() + string.Empty).FirstOrDefault();
                mYearListCbo.Text = ((ControlModel)mYearListCbo.SelectedItem).Name;
                mCustomDate.BeginDate = DateUtils.FirstDayOfYear(today.Year);
                mCustomDate.EndDate = DateUtils.LastDayOfYear(today.Year);
            }
            else if (DateFilterType == "Month")
            {
                mYearListCbo.SelectedItem = getDateYearList().Where(t => t.Id == today.Year.ToString() + string.Empty).FirstOrDefault();
                mYearListCbo.Text = ((ControlModel)mYearListCbo.SelectedItem).Name;
                // Month resets both combos to the current year and month before computing that
                // month's range.
                mMonthQuarterListCbo.SelectedItem = getDateMonthList().Where(t => t.Id == today.Month.ToString() + string.Empty).FirstOrDefault();
                mMonthQuarterListCbo.Text = ((ControlModel)mMonthQuarterListCbo.SelectedItem).Name;
                mCustomDate.BeginDate = DateUtils.FirstDayOfMonth(today.Year, today.Month);
                mCustomDate.EndDate = DateUtils.LastDayOfMonth(today.Year, today.Month);
            }
            else if (DateFilterType == "Quarter")
            {
                mYearListCbo.SelectedItem = getDateYearList().Where(t => t.Id == today.Year.ToString() + string.Empty).FirstOrDefault();
                mYearListCbo.Text = ((ControlModel)mYearListCbo.SelectedItem).Name;
                // The quarter number comes from DateUtils and is matched against Ids "1"–"4" of
                // the quarter list.
                var quarter = DateUtils.GetQuarter(today.Month);
                mMonthQuarterListCbo.SelectedItem = getDateMonthQuarterList().Where(t => t.Id == quarter.ToString() + string.Empty).FirstOrDefault();
                mMonthQuarterListCbo.Text = ((ControlModel)mMonthQuarterListCbo.SelectedItem).Name;
                // The "0" prefix leaves a one-digit number unchanged, e.g. "03" parses to 3.
                mCustomDate.BeginDate = DateUtils.FirstDayOfQuarter(today.Year, Convert.ToInt32("0" + quarter.ToString()));
                mCustomDate.EndDate = DateUtils.LastDayOfQuarter(today.Year, Convert.ToInt32("0" + quarter.ToString()));
            }

            // Raised for every type, including Between, after the range has been written.
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }

        /// <summary>
        /// Огноо сонгож дууссан үед эхлэл болон төгсгөл огноог тооцоолж мэдээлэл оновчилно.
        /// </summary>
        private void setValue()
        {
            // With no year chosen the range is left as is and no event is raised.
            if (mYearListCbo.SelectedItem == null) return;

            var year = ((ControlModel)mYearListCbo.SelectedItem).Id;

            if (DateFilterType == "Year")
            {
                // The year Id is a plain number string such as "2024", so Convert.ToInt32 parses
                // it directly.
                mCustomDate.BeginDate = DateUtils.FirstDayOfYear(Convert.ToInt32(year));
                mCustomDate.EndDate = DateUtils.LastDayOfYear(Convert.ToInt32(year));
            }
            else if (DateFilterType == "Month")
            {
                // Month returns early without raising ValueChanged if no month is selected.
                if (mMonthQuarterListCbo.SelectedItem == null) return;
                var month = ((ControlModel)mMonthQuarterListCbo.SelectedItem).Id;
                // "0" + Id turns "7" into "07", which parses as 7; an empty Id would become "0".
                mCustomDate.BeginDate = DateUtils.FirstDayOfMonth(Convert.ToInt32(year), Convert.ToInt32("0" + month));
                mCustomDate.EndDate = DateUtils.LastDayOfMonth(Convert.ToInt32(year), Convert.ToInt32("0" + month));
            }
            else if (DateFilterType == "Quarter")
            {
                // Unlike Month, there is no null check here; with no quarter selected the cast
                // yields null, .Id throws, and the calling handler shows the error.
                var quarterId = ((ControlModel)mMonthQuarterListCbo.SelectedItem).Id;
                var quarter = Convert.ToInt32("0" + quarterId);
                // The parsed quarter is turned back into a string and re-parsed, which gives the
                // same number.
                mCustomDate.BeginDate = DateUtils.FirstDayOfQuarter(Convert.ToInt32(year), Convert.ToInt32("0" + quarter.ToString()));
                mCustomDate.EndDate = DateUtils.LastDayOfQuarter(Convert.ToInt32(year), Convert.ToInt32("0" + quarter.ToString()));
            }

            // Also raised for types other than Year, Month and Quarter, though their range is left
            // unchanged here.
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }

        /// <summary>
        /// Builds a fresh list on each call; callers match items by Id, not by reference. The order
        /// of entries defines what DefaultIndex selects. ViewOrder skips 4.
        /// </summary>
        private List<ControlModel> getDateFilterTypeList()
        {
            var tr = new List<ControlModel>();
            tr.Add(new ControlModel() { Id = "Between", Name = "Хооронд", ViewOrder = 0 });
            tr.Add(new ControlModel() { Id = "Today", Name = "Өнөөдөр", ViewOrder = 1 });
            tr.Add(new ControlModel() { Id = "Yesterday", Name = "Өчигдөр", ViewOrder = 2 });
            tr.Add(new ControlModel() { Id = "BeforeYesterday", Name = "Уржигдар", ViewOrder = 3 });
            tr.Add(new ControlModel() { Id = "Tomorrow", Name = "Маргааш", ViewOrder = 5 });
            tr.Add(new ControlModel() { Id = "ThisWeek", Name = "Энэ долоо хоног", ViewOrder = 6 });
            tr.Add(new ControlModel() { Id = "LastWeek", Name = "Өмнөх долоо хоног", ViewOrder = 7 });
            tr.Add(new ControlModel() { Id = "PrevWeek", Name = "Дараа долоо хоног", ViewOrder = 8 });
            tr.Add(new ControlModel() { Id = "ThisMonth", Name = "Энэ сар", ViewOrder = 9 });
            tr.Add(new ControlModel() { Id = "LastMonth", Name = "Өмнөх сар", ViewOrder = 10 });
            tr.Add(new ControlModel() { Id = "PrevMonth", Name = "Дараа сар", ViewOrder = 11 });
            tr.Add(new ControlModel() { Id = "ThisYear", Name = "Энэ жил", ViewOrder = 12 });
            tr.Add(new ControlModel() { Id = "LastYear", Name = "Өмнөх жил", ViewOrder = 13 });
            tr.Add(new ControlModel() { Id = "PrevYear", Name = "Дараа жил", ViewOrder = 14 });
            tr.Add(new ControlModel() { Id = "Year", Name = "Жилээр", ViewOrder = 15 });
            tr.Add(new ControlModel() { Id = "Quarter", Name = "Улиралаар", ViewOrder = 16 });
            tr.Add(new ControlModel() { Id = "Month", Name = "Сараар", ViewOrder = 17 });
            tr.Add(new ControlModel() { Id = "All", Name = "Бүх", ViewOrder = 18 });
            return tr;
        }

        /// <summary>
        /// Month Ids and Names are unpadded strings "1" to "12", matched against
        /// DateTime.Month.ToString().
        /// </summary>
        private List<ControlModel> getDateMonthList()
        {
            var tr = new List<ControlModel>();
            tr.Add(new ControlModel() { Id = "1", Name = "1", ViewOrder = 0 });
            tr.Add(new ControlModel() { Id = "2", Name = "2", ViewOrder = 1 });
            tr.Add(new ControlModel() { Id = "3", Name = "3", ViewOrder = 2 });
            tr.Add(new ControlModel() { Id = "4", Name = "4", ViewOrder = 3 });
            tr.Add(new ControlModel() { Id = "5", Name = "5", ViewOrder = 4 });
            tr.Add(new ControlModel() { Id = "6", Name = "6", ViewOrder = 5 });
            tr.Add(new ControlModel() { Id = "7", Name = "7", ViewOrder = 6 });
            tr.Add(new ControlModel() { Id = "8", Name = "8", ViewOrder = 7 });
            tr.Add(new ControlModel() { Id = "9", Name = "9", ViewOrder = 8 });
            tr.Add(new ControlModel() { Id = "10", Name = "10", ViewOrder = 9 });
            tr.Add(new ControlModel() { Id = "11", Name = "11", ViewOrder = 10 });
            tr.Add(new ControlModel() { Id = "12", Name = "12", ViewOrder = 11 });
            return tr;
        }

        /// <summary>
        /// Quarter Ids "1" to "4" are parsed in setValue and onDateTypeChanged.
        /// </summary>
        private List<ControlModel> getDateMonthQuarterList()
        {
            var tr = new List<ControlModel>();
            tr.Add(new ControlModel() { Id = "1", Name = "1", ViewOrder = 0 });
            tr.Add(new ControlModel() { Id = "2", Name = "2", ViewOrder = 1 });
            tr.Add(new ControlModel() { Id = "3", Name = "3", ViewOrder = 2 });
            tr.Add(new ControlModel() { Id = "4", Name = "4", ViewOrder = 3 });
            return tr;
        }

        /// <summary>
        /// The list always starts at 2021 and ends at the year after the current one.
        /// </summary>
        private List<ControlModel> getDateYearList()
        {
            var tr = new List<ControlModel>();
            tr.Add(new ControlModel() { Id = "2021", Name = "2021", ViewOrder = 0 });
            tr.Add(new ControlModel() { Id = "2022", Name = "2022", ViewOrder = 1 });
            tr.Add(new ControlModel() { Id = "2023", Name = "2023", ViewOrder = 2 });
            tr.Add(new ControlModel() { Id = "2024", Name = "2024", ViewOrder = 3 });
            tr.Add(new ControlModel() { Id = "2025", Name = "2025", ViewOrder = 4 });
            // Continues the fixed entries, e.g. 2026 gets ViewOrder 5; when the current year is
            // below 2025 the loop adds nothing.
            for (int year = 2026; year <= System.DateTime.Now.Year + 1; year++) tr.Add(new ControlModel() { Id = year.ToString(), Name = year.ToString(), ViewOrder = year - 2021 });
            return tr;
        }

        /// <summary>
        /// Эхлэх болон дуусах огноог "yyyy/MM/dd;yyyy/MM/dd" хэлбэрээр буцаана.
        /// </summary>
        public object GetValue()
        {
            object result = null;
            // In .NET format strings "/" is the culture's date separator, so the output uses
            // slashes only under cultures whose separator is "/". Begin and end are joined by ";".
            result = string.Format("{0:yyyy/MM/dd};{1:yyyy/MM/dd}", BeginDate, EndDate);
            return result;
        }

        public void SetValue(object value)
        {

        }

        /// <summary>
        /// Row model for all three combo boxes: Id is the SelectedValuePath, Name the
        /// DisplayMemberPath.
        /// </summary>
        public class ControlModel
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public int ViewOrder { get; set; }
        }
    }
}
