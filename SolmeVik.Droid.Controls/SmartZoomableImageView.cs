using Android.Content;
using Android.Util;
using Android.Widget;

namespace SolmeVik.Droid.Controls
{
    /// <summary>
    /// Томруулж харах зураг (ImageViewDialog)
    /// </summary>
    public class SmartZoomableImageView : ImageView
    {
        /// <summary>
        /// Adds nothing to ImageView. ImageViewDialog casts its image view to this type.
        /// </summary>
        public SmartZoomableImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SmartZoomableImageView(Context context) : base(context) { }
    }
}
