/*
 * Shows a full-screen, non-cancellable dialog with one item's picture and a caption built from its
 * Id and Name. The caller sets selectedItem and picture before the dialog initializes.
 * InitilizeControls then decodes the bytes with BitmapFactory and puts the bitmap in the
 * ImageView, and the close button is the only action.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.OS;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.POS;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.Entity;
using SolmeVik.RetailMobile.Entity.Interfaces;

namespace SolmeVik.RetailMobile
{
	[Activity(Label = "Барааны зураг", ScreenOrientation = ScreenOrientation.Portrait)]
	public class ItemPictureDialog : BaseDialog
	{
		public SmartTextView txtTitle, txtItem;
		public ImageView ivPicture;

        /// <summary>
        /// Defaults to an empty ItemModel, so the caption still formats when the caller sets
        /// nothing.
        /// </summary>
        public ItemModel selectedItem = new ItemModel();
        public byte[] picture;

        public ItemPictureDialog(Activity activity) : base(activity)
		{
		}

		#region override
		protected override void InitilizeControls()
		{
			try
			{
				base.InitilizeControls();
				this.RequestWindowFeature((int)WindowFeatures.NoTitle);
				this.SetContentView(Resource.Layout.DialogPicture);
                this.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                this.SetCancelable(false);
                this.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

                txtTitle = FindViewById<SmartTextView>(Resource.Id.txtPictureTitle);
				txtTitle.Text = "Барааны зураг";

                txtItem = FindViewById<SmartTextView>(Resource.Id.txtItemName);

                ivPicture = FindViewById<ImageView>(Resource.Id.ivItemPicture);

                Button btnClose = (Button)FindViewById(Resource.Id.btnDiscountClose);
                btnClose.Click += (a, e) => { Dismiss(); };

                txtItem.Text = String.Format("Бараа: {0} - {1}", selectedItem.Id, selectedItem.Name);

                // A null picture throws on picture.Length. The catch then shows the error, with
                // the title and caption already set.
                Bitmap bmp = BitmapFactory.DecodeByteArray(picture, 0, picture.Length);
                ivPicture.SetImageBitmap(bmp);
            }
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError(CurrentContext, ex);
			}
		}
		#endregion
	}
}
