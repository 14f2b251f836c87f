/*
 * Turns every text change into an EditValueChanged callback. OnTextChanged forwards to the base
 * first, then invokes the handler. The null-conditional call covers the time before any handler is
 * assigned, including text set during construction.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Lang;

namespace SolmeVik.Droid.Controls
{
    public class SmartEditText : EditText
    {
        public EventHandler EditValueChanged;

        public SmartEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SmartEditText(Context context) : base(context)
        {
        }

        public SmartEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public SmartEditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
            attrs, defStyleAttr, defStyleRes)
        {
        }

        protected SmartEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
            base.OnTextChanged(text, start, lengthBefore, lengthAfter);
            // Fires for programmatic changes as well as typing, since both reach OnTextChanged.
            EditValueChanged?.Invoke(this, new EventArgs());
        }
    }
}
