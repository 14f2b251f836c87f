/*
 * Shows a time as HH:mm text and, when tapped, opens a dialog with a 24-hour TimePicker to change
 * it. Hour and Minute hold the state, and the EditValue setter parses a time string into them and
 * refreshes the text. While the dialog is open, each picker change is written straight through
 * EditValue. Save then only raises EditValueChanged, while Cancel or dismissing restores the value
 * captured when the dialog opened.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using static Android.Widget.TimePicker;

namespace SolmeVik.Droid.Controls
{
    public class SmartTimePicker : SmartTextView
    {

        /// <summary>
        /// Raised only from the dialog's Save button, after the picker has already written the
        /// time; live picker changes do not raise it.
        /// </summary>
        public EventHandler EditValueChanged;

        int mHour;
        int mMinute;
        public enum TextAlignment
        {
            LEFT, CENTER, RIGHT, Center = CENTER
        }

        public SmartTimePicker(Context context, IAttributeSet attrs) :  base(context, attrs)
        {
            Init();
        }

        public SmartTimePicker(Context context, IAttributeSet attrs, int defStyleAttr) :  base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public SmartTimePicker(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        public int Hour
        {
            get { return mHour; }
            // Setting Hour or Minute alone does not refresh the shown text; use EditValue or
            // SetTime for that.
            set
            {
                 mHour = value;
            }
        }

        public int Minute
        {
            get { return mMinute; }
            set
            {
                mMinute = value;
            }
        }

        public string EditValue
        {
            get
            {
                return Text;
            }

            set
            {

                try
                {

                    TimeSpan timeSpan = TimeSpan.Zero;
                    // On a failed parse the out value is TimeSpan.Zero, so an unparseable string
                    // sets the time to 00:00. A day part is dropped, e.g. "1.02:30" gives Hour 2
                    // and Minute 30.
                    TimeSpan.TryParse(value, out timeSpan);
                    Hour = timeSpan.Hours;
                    Minute = timeSpan.Minutes;
                    UpdateText();

                }
                catch (System.Exception ex)
                {
                    UserInterfaceUtils.ShowError(Context, ex, "Алдаа");
                }
            }
        }

        void Init()
        {
            // Starts at the current local time, e.g. 9:05 becomes "09:05".
            EditValue = $"{DateTime.Now.Hour:D2}:{DateTime.Now.Minute:D2}";
            UpdateText();
            Click += TimePickerClicked;
        }

        public void SetUI(TextAlignment textAlignment = TextAlignment.CENTER, int textSize = 14)
        {
            Gravity = getGravityFlag(textAlignment);
            TextSize = textSize;
        }

        /// <summary>
        /// LEFT and RIGHT keep the text vertically centred; any other value falls back to full
        /// centring.
        /// </summary>
        GravityFlags getGravityFlag(TextAlignment a)
        {
            switch (a)
            {
                case TextAlignment.LEFT:
                    return GravityFlags.CenterVertical | GravityFlags.Left;
                case TextAlignment.CENTER:
                    return GravityFlags.Center;
                case TextAlignment.RIGHT:
                    return GravityFlags.CenterVertical | GravityFlags.Right;
                default:
                    return GravityFlags.Center;
            }
        }

        void TimePickerClicked(object o, EventArgs a)
        {
            ShowTimeDialog();
        }

        public SmartTimePicker(Context context) : base(context)
        {
            Init();
        }

        /// <summary>
        /// Set the current hour and minute
        /// </summary>
        public void SetTime(int hour, int minute)
        {
            // Goes through the EditValue parser, e.g. SetTime(7, 5) passes "07:05".
            EditValue = $"{hour:D2}:{minute:D2}";
        }

        void UpdateText()
        {
            // Each part is padded to two digits, e.g. Hour 7 and Minute 5 show "07:05".
            Text = string.Format("{0:00}:{1:00}", Hour, Minute);
        }

        public override bool CallOnClick()
        {
            ShowTimeDialog();

            return base.CallOnClick();
        }

        void ShowTimeDialog()
        {
            Dialog dialog;
            dialog = new Dialog(Context);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.SetContentView(Resource.Layout.ui_dialog_time);
            dialog.SetCancelable(true);
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            SmartTextView tvSave = dialog.FindViewById<SmartTextView>(Resource.Id.tvSave);
            SmartTextView tvCancel = dialog.FindViewById<SmartTextView>(Resource.Id.tvCancel);
            // The ui_dialog_time layout must contain views with the ids tvSave, tvCancel and
            // sfTime for these lookups to find them.
            TimePicker tp = dialog.FindViewById<TimePicker>(Resource.Id.sfTime);
            tp.SetIs24HourView(Java.Lang.Boolean.True);
            tp.Hour = Hour;
            tp.Minute = Minute;
            // Captured before any picker change so that Cancel and dismissal can restore it.
            string originalValue = EditValue;
            // Writes every change immediately, so the control's text follows the picker while the
            // dialog is open.
            tp.TimeChanged += (sender, e) =>
            {
                EditValue = $"{e.HourOfDay:D2}:{e.Minute:D2}";
            };

            tvSave.Click += (a, e) =>
            {
                dialog.Dismiss();
                if(EditValueChanged != null)EditValueChanged(this, new EventArgs());

                UpdateText();
            };
            tvCancel.Click += (a, e) =>
            {
                EditValue = originalValue;
                dialog.Dismiss();
            };
            // Because the dialog is cancelable, this covers the back button and other cancel paths
            // that bypass tvCancel.
            dialog.CancelEvent += (a, e) => EditValue = originalValue;
            dialog.Show();
        }
    }
}
