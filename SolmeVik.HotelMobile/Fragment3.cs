/*
 * Same pattern for the fragment3 layout; unlike Fragment1, the constructor does not call
 * InitControls.
 */
using Android.Content;
using SolmeVik.Droid.UI;

namespace SolmeVik.HotelMobile
{
    public class Fragment3 : BaseLayout
    {
        public Fragment3(Context context) : base(context)
        {
            ActivityId = typeof(Fragment3).Name;
            LayoutName = "fragment3";
        }
    }
}
