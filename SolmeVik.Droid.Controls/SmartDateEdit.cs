/*
 * A date entry control built as a horizontal LinearLayout: a bold text view showing the date, then
 * an inner layout holding a calendar button and a clear button. Tapping the text, the calendar
 * button or the inner layout opens an Android DatePickerDialog with this class as its date-set
 * listener, so OnDateSet stores the pick, refreshes the text and raises EditValueChanged. The
 * value lives in DateTime for the non-null mode and DateTimeNull when AllowNull is set, and
 * EditValue reads and writes whichever the mode selects.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core;

namespace SolmeVik.Droid.Controls
{
    /// <summary>
    ///     Class SmartDateEdit.
    /// </summary>
    public class SmartDateEdit : LinearLayout, DatePickerDialog.IOnDateSetListener
    {
        #region Fields

        /// <summary>
        /// Shows the formatted date and opens the picker when tapped; its text is set only in
        /// HandleButton.
        /// </summary>
        private SmartTextView _textDateEdit;
        private SmartButton _imageButton;
        /// <summary>
        /// Clear button, hidden until a date is set while AllowNull is true; clicking it nulls
        /// EditValue.
        /// </summary>
        private SmartButton _buttonClear1;

        /// <summary>
        ///     Date өөрчлөгдсөн event
        /// </summary>
        public EventHandler EditValueChanged;

        #endregion

        #region Constructors

        /// <inheritdoc />
        public SmartDateEdit(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Any exception while building the child views is caught and discarded, so
            // construction itself never throws.
            try
            {
                var layout = new LinearLayout(context);

                _textDateEdit = new SmartTextView(context);
                // Weight 1 lets the text view take the width the buttons leave over.
                _textDateEdit.LayoutParameters = new LayoutParams(LayoutParams.WrapContent, LayoutParams.MatchParent, 1f);
                _textDateEdit.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
                _textDateEdit.SetPadding(0, 0, 0, 0);
                _textDateEdit.Background = null;

                _textDateEdit.TextSize = 14f;
                _textDateEdit.SetTextColor(Color.Black);
                _textDateEdit.SetTypeface(Typeface.Default, TypefaceStyle.Bold);

                _imageButton = new SmartButton(context);
                var icCalendarId = ResourcesUtils.GetIdentifier(context, "ic_calendar", "drawable");
                _imageButton.SetBackgroundResource(icCalendarId);
                // LayoutParams sizes are in pixels, so both buttons are a fixed 70 by 70 pixels
                // regardless of screen density.
                _imageButton.LayoutParameters = new LayoutParams(70, 70);
                _imageButton.Gravity = GravityFlags.Center;

                _buttonClear1 = new SmartButton(context);
                var icCancelId = ResourcesUtils.GetIdentifier(context, "ic_cancel", "drawable");
                _buttonClear1.SetBackgroundResource(icCancelId);
                _buttonClear1.SetBackgroundTint("@color/red");
                _buttonClear1.LayoutParameters = new LayoutParams(70, 70);
                _buttonClear1.Visibility = ViewStates.Gone;
                _buttonClear1.Gravity = GravityFlags.Center;

                Orientation = Orientation.Horizontal;
                SetGravity(GravityFlags.CenterVertical);
                AddView(_textDateEdit);
                // The inner layout is added after the text view, so the buttons sit at the right
                // end.
                AddView(layout);

                layout.SetGravity(GravityFlags.CenterVertical);
                layout.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.MatchParent);

                layout.AddView(_imageButton);
                layout.AddView(_buttonClear1);

                // Must come after the views exist, because the setter writes through HandleButton
                // into _textDateEdit. AllowNull is still false here, so both date properties get
                // the current time and the clear button stays hidden.
                EditValue = DateTime.Now;

                _textDateEdit.Click += HandleClick;

                _imageButton.Click += HandleClick1;
                // Taps on the inner layout itself, not only on the calendar button, also open the
                // picker.
                layout.Click += HandleClick1;
                _buttonClear1.Click += HandleClear1;
            }
            catch
            {
                // ignored
            }
        }

        #endregion

        /// <summary>
        /// AllowNull
        /// </summary>
        public bool AllowNull { get; set; } = false;

        /// <summary>
        /// AllowNULL Ni 1 ber huwiin Datetime
        /// </summary>
        public object EditValue
        {
            // Nullable mode returns DateTimeNull, which is null once cleared; otherwise DateTime
            // is returned as a boxed date.
            get => AllowNull ? DateTimeNull : (DateTime?) DateTime;
            set
            {
                // Null is accepted only in nullable mode; it clears DateTimeNull, keeps DateTime
                // at its last value and leaves the clear button's visibility as it is.
                if (AllowNull && value == null)
                {
                    DateTimeNull = null;
                    HandleButton();
                    return;
                }

                // Any other value is cast to DateTime, so null with AllowNull false, or a non-date
                // object, throws here. Both properties receive the same date whatever the mode.
                DateTime = (DateTime) value;
                DateTimeNull = (DateTime) value;

                if (AllowNull)
                    _buttonClear1.Visibility = ViewStates.Visible;

                HandleButton();
            }
        }

        /// <summary>
        /// Datetime
        /// </summary>
        public DateTime DateTime { get; internal set; }

        /// <summary>
        /// Datetime null
        /// </summary>
        public DateTime? DateTimeNull { get; internal set; }
        
        /// <summary>
        /// MinDate
        /// </summary>
        public DateTime? MinDate { get; set; }
        #region Events

        /// <summary>
        /// text ile datepicker-g haruulna
        /// </summary>
        /// <param name="a"></param>
        /// <param name="e"></param>
        private void HandleClick(object a, EventArgs e) => HandleClickDateEdit();

        /// <summary>
        /// image ile datepicker-g haruulna
        /// </summary>
        /// <param name="a"></param>
        /// <param name="e"></param>
        private void HandleClick1(object a, EventArgs e) => HandleClickDateEdit();

        /// <summary>
        /// calendariig dialog-oor haruulna
        /// </summary>
        private void HandleClickDateEdit()
        {
            try
            {
                // A disabled control shows a warning notification instead of opening the picker.
                var isPickerEnabled = Enabled;

                if (!isPickerEnabled)
                {
                    UserInterfaceUtils.ShowNotificationWarning(Context,"Засах эрхгүй байна.", "Анхааруулга");
                }
                else if (AllowNull)
                {
                    var datePickerDialog = new DatePickerDialog(Context);

                    datePickerDialog.SetOnDateSetListener(this);

                    // Nullable mode starts the picker at the stored date or, when cleared, at
                    // today.
                    datePickerDialog.UpdateDate(DateTimeNull ?? DateTime.Now);

                    if (MinDate.HasValue)
                    {
                        // DatePicker.MinDate takes milliseconds since the Unix epoch, and one
                        // extra day (86400000 ms) is then subtracted. For example, a MinDate two
                        // days after the epoch gives 172800000 − 86400000 = 86400000, a bound one
                        // day before MinDate.
                        datePickerDialog.DatePicker.MinDate = (long) (MinDate.Value.Date - new DateTime(1970, 1, 1)).TotalMilliseconds -
                                                              86400000;
                    }

                    datePickerDialog.Show();
                }
                else
                {
                    var datePickerDialog = new DatePickerDialog(Context);

                    datePickerDialog.SetOnDateSetListener(this);

                    // Non-null mode opens at DateTime, which is a non-nullable value.
                    datePickerDialog.UpdateDate(DateTime);

                    if (MinDate.HasValue)
                    {
                        datePickerDialog.DatePicker.MinDate = (long) (MinDate.Value.Date - new DateTime(1970, 1, 1)).TotalMilliseconds -
                                                              86400000;
                    }

                    datePickerDialog.Show();
                }
            }
            catch
            {
                // ignored
            }
        }

        private void HandleClear1(object a, EventArgs e)
        {
            // The button is only visible in nullable mode, so the null assignment takes the
            // setter's clearing branch. The event is raised only after the value and text are
            // cleared.
            _buttonClear1.Visibility = ViewStates.Gone;
            EditValue = null;
            EditValueChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// date ov-g textEdit-t haruulna
        /// </summary>
        private void HandleButton()
        {
            try
            {
                // Nullable mode shows an empty string when no date is stored. In the format, '/'
                // is replaced by the current culture's date separator.
                _textDateEdit.Text = AllowNull ? DateTimeNull?.ToString("yyyy/MM/dd") ?? string.Empty :
                    DateTime.ToString("yyyy/MM/dd");
            }
            catch
            {
                // ignored
            }
        }

        /// <inheritdoc />
        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            try
            {
                // Reads the picked date from the DatePicker view itself. Unlike the EditValue
                // setter, DateTimeNull is written only in nullable mode.
                DateTime = view.DateTime;

                if (AllowNull)
                {
                    _buttonClear1.Visibility = ViewStates.Visible;
                    DateTimeNull = view.DateTime;
                }

                HandleButton();

                // Raised after the text refresh, so handlers see the new value; assigning
                // EditValue in code does not raise it.
                EditValueChanged?.Invoke(this, new EventArgs());
            }
            catch
            {
                // ignored
            }
        }

        #endregion
    }
}
