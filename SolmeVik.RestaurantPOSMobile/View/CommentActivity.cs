/*
 * Lets the user edit a note and passes it back through a static callback. The text box starts with
 * the "ItemNote" intent value. The confirm button hands the current text to FillComment and closes
 * the screen, while cancel closes it without calling the callback.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;
using SolmeVik.FENVOTRO.Droid.Utils;

namespace SolmeVik.RestaurantPOSMobile.View
{
    [Activity(Label = "Тайлбар", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class CommentActivity : BaseAppCompatActivity
    {
        private SmartEditText txtComment;

        /// <summary>
        /// Static, so every instance shares it and it stays set until replaced. The caller must set
        /// it before starting this screen; if it is null, confirming only closes the screen.
        /// </summary>
        public static Action<string> FillComment { get; set; }

        public CommentActivity()
        {
            ActivityId = "CommentActivity";
            LayoutName = "comment";
        }

        public override void InitControls()
        {
            base.InitControls();

            // With no halls configured the method returns before the buttons get handlers, so
            // neither button closes the screen.
            if (GeneralConfiguration.ConfigModel.Halls == null) return;
            if (!GeneralConfiguration.ConfigModel.Halls.Any()) return;

            SmartButton btnSearch = FindViewById<SmartButton>(Resource.Id.btnSearch);
            SmartButton btnCancel = FindViewById<SmartButton>(Resource.Id.btnCancel);
            txtComment = FindViewById<SmartEditText>(Resource.Id.txtComment);

            btnCancel.SetBackgroundTint("colorCancelTile");

            txtComment.Text = this.Intent.GetObject<string>("ItemNote");

            btnCancel.Click += delegate (object s, EventArgs e)
            {
                Finish();
            };

            btnSearch.Click += delegate (object s, EventArgs e)
            {
                if(FillComment!=null)
                    FillComment(txtComment.Text);
                Finish();                
            };
        }
    }
}
