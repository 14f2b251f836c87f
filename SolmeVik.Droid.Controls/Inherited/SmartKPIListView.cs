/*
 * Adds nothing to ListView beyond its two constructors.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace SolmeVik.Droid.Controls.Inherited
{
	public class SmartKPIListView : ListView
	{
        public SmartKPIListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SmartKPIListView(Context context) : base(context)
        {
        }
    }
}
