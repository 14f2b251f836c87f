/*
 * AddItems swaps in a new adapter over the given strings, with id naming the layout resource used
 * for each item.
 */
using System.Collections;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace SolmeVik.Droid.Controls
{
    public class SmartSpinner : Spinner
    {
        public SmartSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SmartSpinner(Context context) : base(context)
        {
        }

        public void AddItems(string[] data, int id)
        {
            var adapter = new ArrayAdapter(Context, id, (IList) data);
            Adapter = adapter;
        }
    }
}
