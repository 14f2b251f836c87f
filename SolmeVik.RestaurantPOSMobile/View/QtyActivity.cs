/*
 * Edits a single decimal quantity. The field is prefilled from the intent's "Qty" value. On
 * confirm, the text is parsed and passed to the static ChangeQty callback before the screen
 * closes; cancel closes without calling it.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;

namespace SolmeVik.RestaurantPOSMobile.View
{
    [Activity(Label = "Тоо хэмжээ", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class QtyActivity : BaseAppCompatActivity
    {
        private SmartEditText txtQty;

        /// <summary>
        /// The caller sets this static callback before starting the screen. If it is null, confirm
        /// just closes.
        /// </summary>
        public static Action<decimal> ChangeQty { get; set; }     

        public QtyActivity() : base()
        {
            ActivityId = "QtyActivity";
            LayoutName = "qty";
        }
        
        public override void InitControls()
        {
            base.InitControls();
            
            // When no halls are configured, setup stops here and neither button gets a handler.
            if (GeneralConfiguration.ConfigModel.Halls == null || !GeneralConfiguration.ConfigModel.Halls.Any())
                return;

            var btn = FindViewById<SmartButton>(Resource.Id.btnOrder);
            var btnCancel = FindViewById<SmartButton>(Resource.Id.btnCancel);
            txtQty = FindViewById<SmartEditText>(Resource.Id.txtQty);

            btnCancel.SetBackgroundTint("colorCancelTile");

            // For example, 1234.5 is shown as "1,234.5" and 2 as "2", with separators following
            // the current culture. The cursor is then placed at the end of the text.
            txtQty.Text = this.Intent.GetObject<decimal>("Qty").ToString("##,##0.##");
            txtQty.SetSelection(txtQty.Length());

            btnCancel.Click += (s, e) =>
            {
                Finish();
            };

            btn.Click += (s, e) =>
            {
                decimal qty;
                // If the text cannot be parsed, the screen stays open and the callback is not
                // called.
                if (!decimal.TryParse(txtQty.Text, out qty))
                    return;
                if (ChangeQty != null)
                {
                    ChangeQty(qty);
                }
                Finish();
            };
        }
    }
}
