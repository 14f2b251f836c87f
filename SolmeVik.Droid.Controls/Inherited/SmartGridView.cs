/*
 * Subclasses GridView without adding any behavior; both constructors pass their arguments straight
 * to the base view.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SolmeVik.Droid.Controls.Inherited
{
    public class SmartGridView : GridView
    {
        /// <summary>
        /// Android calls this constructor when it inflates the view from layout XML.
        /// </summary>
        public SmartGridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SmartGridView(Context context) : base(context) { }
    }
}
