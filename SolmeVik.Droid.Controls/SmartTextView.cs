/*
 * Marks a label as required: when the showRedStar attribute is true and the text is not empty,
 * Init appends " *:" and colours the star red. The JNI-handle constructor skips Init, so no marker
 * is added there.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Widget;

namespace SolmeVik.Droid.Controls
{
    public class SmartTextView : TextView
    {
        public SmartTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context, attrs);
        }

        public SmartTextView(Context context) : base(context)
        {
            Init(context, null);
        }

        public SmartTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context, attrs);
        }

        public SmartTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
            attrs, defStyleAttr, defStyleRes)
        {
            Init(context, attrs);
        }

        protected SmartTextView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        private void Init(Context context, IAttributeSet attrs)
        {
            var styleAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmartTextView, 0, 0);
            try
            {
                var showRedStar = styleAttributes.GetBoolean(Resource.Styleable.SmartTextView_showRedStar, false);
                // Text already holds any text from the layout, because the base constructor
                // applied the attributes before Init runs.
                var isRequiredField = showRedStar && !string.IsNullOrEmpty(Text);

                if (isRequiredField)
                {
                    var addText = string.Format("{0} {1}", Text, "*:");

                    var spannableString = new SpannableString(addText);
                    // The span covers the space and the star but not the colon. For "Name",
                    // addText is "Name *:" with length 7, so indices 4 to 6 (exclusive) colour "
                    // *" red.
                    spannableString.SetSpan(new ForegroundColorSpan(Color.Red), addText.Length - 3, addText.Length - 1,
                        SpanTypes.ExclusiveExclusive);

                    SetText(spannableString, BufferType.Spannable);
                }
            }
            finally
            {
                // Recycling in finally releases the attribute array even if reading it throws.
                styleAttributes.Recycle();
            }
        }
    }
}
