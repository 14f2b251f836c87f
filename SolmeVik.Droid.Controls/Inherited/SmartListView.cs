/*
 * Subclasses ListView with no added behavior; both constructors pass straight through to the base
 * list view.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SolmeVik.Droid.Controls.Inherited
{
    public class SmartListView : ListView
    {
        public SmartListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SmartListView(Context context) : base(context) { }
    }
}
