/*
 * Shows one zoomable image in a dialog with an optional title header and a close button, and sizes
 * the image view to the current screen width while keeping the picture's aspect ratio. The
 * constructor inflates the layout and looks up the views that the Title and HideHeader properties
 * and the FillImage overloads rely on. Each FillImage overload puts an image into the view from a
 * URL, a base64 string or raw bytes, then calls UpdateImageViewDimensions. Failures are shown to
 * the user through UserInterfaceUtils.ShowError with a fixed caption instead of being thrown.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using SolmeVik.Droid.Controls;
using System;

namespace SolmeVik.Droid.Core
{
    public class ImageViewDialog : Android.App.Dialog
    {
        #region -- Private vars  --
        int width;
        Context context;

        SmartZoomableImageView imageView;
        LinearLayout llHeader;
        SmartTextView txtDialogTitle;
        #endregion

        #region -- Public Properties  --
        public string Title { get => txtDialogTitle.Text; set => txtDialogTitle.Text = value; }
        /// <summary>
        /// Gone lets the header take no layout space; the getter also reports hidden for Invisible.
        /// </summary>
        public bool HideHeader { get => llHeader.Visibility != ViewStates.Visible; set => llHeader.Visibility = value ? ViewStates.Gone : ViewStates.Visible; }
        #endregion
        #region -- Contructors  --
        public ImageViewDialog(Context context) : base(context)
        {
            this.context = context;
            InitializeComponent();
        }
        #endregion
        /// <summary>
        /// If the layout or a view lookup fails, the error is shown and the view fields stay null,
        /// so Title and HideHeader would then throw.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                SetContentView(Resource.Layout.ui_image_dialog);

                llHeader = (LinearLayout)FindViewById(Resource.Id.llHeader);
                imageView = (SmartZoomableImageView)FindViewById(Resource.Id.imageView);
                txtDialogTitle = (SmartTextView)FindViewById(Resource.Id.txtDialogTitle);

                Button btnClose = (Button)FindViewById(Resource.Id.btnClose);
                btnClose.Click += BtnClose_Click;
                Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(context, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Display metrics are read first because UpdateDrawableDimensions sizes against the width
        /// field they set.
        /// </summary>
        public void UpdateImageViewDimensions()
        {
            SetDisplayMetrics();
            UpdateDrawableDimensions();
        }

        #region -- Private methods  --

        private void SetDisplayMetrics()
        {
            width = context.Resources.DisplayMetrics.WidthPixels;
        }

        private void UpdateDrawableDimensions()
        {
            Drawable drawable = imageView.Drawable;
            int sw = drawable.IntrinsicWidth;
            int sh = drawable.IntrinsicHeight;
            imageView.SetMaxWidth(width);
            // Scales the intrinsic height by screen width, e.g. a 400x300 image on a 1080-pixel
            // screen gives (300/400)*1080 = 810.
            int height = (int)(((float)sh / sw) * width);
            imageView.SetMaxHeight(height);
            // Lets the view shrink its bounds to the drawable's aspect ratio within the max width
            // and height set above.
            imageView.SetAdjustViewBounds(true);
        }

        #endregion

        #region -- Public functions  --
        public void FillImage(string imageUrl, bool isBase64 = false)
        {
            try
            {
                // The URL load is asynchronous, so sizing waits for the Success callback and is
                // posted to the view's thread, where the drawable is present.
                if (!isBase64)
                    ImageService.Instance.LoadUrl(imageUrl)
                           .Success(() => imageView.Post(() =>
                           {
                               try
                               {
                                   UpdateImageViewDimensions();
                               }
                               catch (Exception ex)
                               {
                                   UserInterfaceUtils.ShowError(context, ex, "Алдаа");
                               }
                           }))
                           .Into(imageView);
                else
                {
                    // Base64 and byte data are decoded at once, so sizing can follow immediately.
                    imageView.SetImageBitmap(ResourcesUtils.Base64ToBitmap(imageUrl));
                    UpdateImageViewDimensions();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(context, ex, "Алдаа");
            }
        }
        public void FillImage(byte[] imageData)
        {
            try
            {
                imageView.SetImageBitmap(BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length));
                UpdateImageViewDimensions();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(context, ex, "Алдаа");
            }
        }
        #endregion

        #region -- Event handling  --
        void BtnClose_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
        #endregion
    }
}
