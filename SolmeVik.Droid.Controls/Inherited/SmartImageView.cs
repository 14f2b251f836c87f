/*
 * Declares two subclasses, of ImageView and ImageButton, that add no behavior. Each one only
 * forwards its context and attribute-set constructors to its base class.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace SolmeVik.Droid.Controls.Inherited
{
    public class SmartImageView : ImageView
    {
        public SmartImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SmartImageView(Context context) : base(context) { }
    }
    public class SmartImageButton : ImageButton
    {
        public SmartImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SmartImageButton(Context context) : base(context) { }
    }
}
