/*
 * Builds a horizontal time field from two parts: a disabled, borderless text box that shows the
 * stored DateTime as hour and minute, and a calendar-image button in an end-aligned frame that
 * opens a 24-hour TimePickerDialog. The control registers itself as the dialog's time-set
 * listener, so a picked time flows through OnTimeSet into OnTimeChanged. OnTimeChanged replaces
 * only the hour and minute, refreshes the text and raises EditValueChanged. EditValue and DateTime
 * share the one dateTime field, and setting EditValue refreshes the text without raising the
 * event.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core;

namespace SolmeVik.Droid.Controls.Inherited
{
    public class SmartTimeEdit : LinearLayout, TimePicker.IOnTimeChangedListener, TimePickerDialog.IOnTimeSetListener
    {
        SmartEditText txtEdit;
        SmartButton btnShowDate;
        public System.EventHandler EditValueChanged;
        public SmartTimeEdit(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Seeds the value with the current time; the text is filled later, by the EditValue
            // assignment, once txtEdit exists.
            DateTime = DateTime.Now;
            try
            {
                // main view
                this.Orientation = Orientation.Horizontal;
                txtEdit = new SmartEditText(context);
                txtEdit.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                ((EditText)txtEdit).Enabled = false;
                ((TextView)txtEdit).Gravity = Android.Views.GravityFlags.Left | Android.Views.GravityFlags.CenterVertical;
                ((View)txtEdit).SetPadding(0, 0, 0, 0);
                ((View)txtEdit).Background = null;
                AddView(txtEdit);

                LinearLayout frame = new LinearLayout(context);
                frame.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                frame.SetGravity(Android.Views.GravityFlags.End);
                this.AddView(frame);

                btnShowDate = new SmartButton(context);
                int imageCalendarId = ResourcesUtils.GetIdentifier(context, "ic_calendar", "drawable");
                btnShowDate.SetBackgroundResource(imageCalendarId);
                // LayoutParams takes these values as raw pixels, not density-independent units.
                btnShowDate.LayoutParameters = new LinearLayout.LayoutParams(44, 44);
                ((TextView)btnShowDate).Gravity = Android.Views.GravityFlags.Center;
                frame.AddView(btnShowDate);
                btnShowDate.Click += ShowDatePicker;
                // A click anywhere in the frame, not only on the button, also opens the picker.
                frame.Click += ShowDatePicker;
                SetGravity(Android.Views.GravityFlags.Center);
                EditValue = DateTime;

            }
            catch { }
        }
        public object EditValue
        {
            get
            {
                return DateTime;
            }
            set
            {
                DateTime = (DateTime)value;
                UpdateUI();
            }
        }
        DateTime dateTime;
        public DateTime DateTime { get => dateTime; internal set { dateTime = value; } }
        void ShowDatePicker(object o, EventArgs e)
        {
            try
            {
                TimePickerDialog dlg;
                // The dialog always starts at the current clock time, not at the stored value.
                var RegTime = DateTime.Now;

                // The true argument selects the 24-hour view, and passing this makes the control
                // receive the picked time through OnTimeSet.
                dlg = new TimePickerDialog(Context, this, RegTime.Hour, RegTime.Minute, true);
                dlg.UpdateTime(RegTime.Hour, RegTime.Minute);

                dlg.Show();
            }
            catch { }
        }
        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            try
            {
                base.OnSizeChanged(w, h, oldw, oldh);
                if (this.IsTemporarilyDetached || (this.Context is Android.App.Activity && (this.Context as Android.App.Activity).IsDestroyed))
                    return;
                // Reserves 80 pixels for the button, so a 300-pixel-wide control gives the text
                // 220.
                txtEdit.SetWidth(w - 80);
            }
            catch { }
        }
        void UpdateUI()
        {
            try
            {
                // Minutes are not zero-padded, so 9:05 shows as "9 : 5".
                txtEdit.Text = DateTime.Hour.ToString() + " : " + DateTime.Minute.ToString();
            }
            catch { }
        }
        public void OnTimeChanged(TimePicker view, int hourOfDay, int minute)
        {
            try
            {
                // Only the hour and minute change; the year, month, day and seconds come from the
                // stored value.
                DateTime = new DateTime(DateTime.Year, DateTime.Month, DateTime.Day, hourOfDay, minute, DateTime.Second);
                UpdateUI();
                EditValueChanged?.Invoke(this, new EventArgs());

            }
            catch { }
        }
        /// <summary>
        /// The dialog calls this when the user confirms a time, and it goes through OnTimeChanged
        /// so both listener paths share one update.
        /// </summary>
        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            OnTimeChanged(view, hourOfDay, minute);
        }
    }
}
