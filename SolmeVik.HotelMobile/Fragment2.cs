/*
 * A screen keyed by its class name that shows the fragment2 layout with no added controls.
 */
using Android.Content;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;

namespace SolmeVik.HotelMobile
{
    public class Fragment2 : BaseLayout
    {
        public Fragment2(Context context) : base(context)
        {
            ActivityId = typeof(Fragment2).Name;
            LayoutName = "fragment2";
        }


    }
}
