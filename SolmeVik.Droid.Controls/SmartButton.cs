/*
 * Tints an Android button's background from a color resource looked up by name, using "brandColor"
 * with white text by default, and lets callers swap the tint later by resource name.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Widget;
using SolmeVik.Droid.Core;

namespace SolmeVik.Droid.Controls
{
    public class SmartButton : Button
    {
        public SmartButton(Context context) : base(context)
        {
            Android.Support.V4.View.ViewCompat.SetBackgroundTintList(this, ContextCompat.GetColorStateList(context, ResourcesUtils.GetIdentifier(context, "brandColor", "color")));
            this.SetTextColor(Color.White);
        }

        /// <summary>
        /// Used when the button is inflated from layout XML; it repeats the code-created
        /// constructor's default styling so both paths look alike.
        /// </summary>
        public SmartButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Android.Support.V4.View.ViewCompat.SetBackgroundTintList(this, ContextCompat.GetColorStateList(context, ResourcesUtils.GetIdentifier(context, "brandColor", "color")));
            this.SetTextColor(Color.White);
        }

        /// <summary>
        /// Takes a color resource name rather than a color value, and leaves the text color
        /// unchanged.
        /// </summary>
        public void SetBackgroundTint(string color)
        {
            Android.Support.V4.View.ViewCompat.SetBackgroundTintList(this, ContextCompat.GetColorStateList(Context, ResourcesUtils.GetIdentifier(this.Context, color, "color")));
        }
    }
}
