/*
 * Modal dialog that moves a room to its next housekeeping status. Given the current status id, it
 * shows only the button for the next step: 2 leads to 3, 3 to 1, and 1 to 2, and any other id
 * leaves all three buttons visible. A status button writes the new id to HouseKeepingStatusPkId,
 * sets IsConfirmed and dismisses. The close button only dismisses, so callers read both fields
 * after dismissal to learn whether anything was chosen.
 */
#region Using...
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;

#endregion Using...

namespace SolmeVik.HotelMobile.Views.DialogView
{
    public class HouseKeepingStatusDialog : BaseDialog
    {
        #region Controls
        SmartButton btnC;
        SmartButton btnP;
        SmartButton btnD;
        Button btnClose;
        /// <summary>
        /// Holds the current status on entry and the chosen status after a confirmed choice.
        /// </summary>
        public long HouseKeepingStatusPkId;
        /// <summary>
        /// Stays false unless a status button was pressed.
        /// </summary>
        public bool IsConfirmed;
        #endregion Controls

        public HouseKeepingStatusDialog(Activity activity, long houseKeepingStatusPkId) : base(activity)
        {
            HouseKeepingStatusPkId = houseKeepingStatusPkId;
        }

        #region Overrides
        protected override void InitilizeControls()
        {
            base.InitilizeControls();

            RequestWindowFeature((int)Android.Views.WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.dialog_HouseKeepingStatus);
            // With cancelable off, the back key and outside taps cannot close the dialog, so only
            // its buttons end it.
            SetCancelable(false);
            Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // A transparent window background lets the layout's own shape show instead of the
            // default frame.
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            btnClose = FindViewById<Button>(Resource.Id.btnClose);
            btnC = FindViewById<SmartButton>(Resource.Id.btnC);
            btnP = FindViewById<SmartButton>(Resource.Id.btnP);
            btnD = FindViewById<SmartButton>(Resource.Id.btnD);

            // These are the same tints as the housekeeping row strip: orange for 3, green for 1,
            // red for 2.
            btnP.Background.SetColorFilter(new PorterDuffColorFilter(Color.Rgb(246, 167, 19), PorterDuff.Mode.SrcAtop));
            btnC.Background.SetColorFilter(new PorterDuffColorFilter(Color.Rgb(41, 186, 15), PorterDuff.Mode.SrcAtop));
            btnD.Background.SetColorFilter(new PorterDuffColorFilter(Color.Rgb(222, 20, 14), PorterDuff.Mode.SrcAtop));

            // Hiding two buttons leaves the single allowed next status. For example, id 2 shows
            // only btnP, which sets 3.
            if (HouseKeepingStatusPkId == 2)
            {
                btnC.Visibility = ViewStates.Gone;
                btnD.Visibility = ViewStates.Gone;
            }
            else if (HouseKeepingStatusPkId == 3)
            {
                btnP.Visibility = ViewStates.Gone;
                btnD.Visibility = ViewStates.Gone;
            }
            else if (HouseKeepingStatusPkId == 1)
            {
                btnC.Visibility = ViewStates.Gone;
                btnP.Visibility = ViewStates.Gone;
            }

            btnClose.Click += (a, b) =>
            {
                Dismiss();
            };
            btnC.Click += (a, b) =>
            {
                HouseKeepingStatusPkId = 1;
                IsConfirmed = true;
                Dismiss();
            };
            btnP.Click += (a, b) =>
            {
                HouseKeepingStatusPkId = 3;
                IsConfirmed = true;
                Dismiss();
            };
            btnD.Click += (a, b) =>
            {
                HouseKeepingStatusPkId = 2;
                IsConfirmed = true;
                Dismiss();
            };
        }

        #endregion Overrides
    }
}
