/*
 * Same pattern for the fragment4 layout, with no control setup or event handling.
 */
using Android.Content;
using SolmeVik.Droid.UI;

namespace SolmeVik.HotelMobile
{
    public class Fragment4 : BaseLayout
    {
        public Fragment4(Context context) : base(context)
        {
            ActivityId = typeof(Fragment4).Name;
            LayoutName = "fragment4";
        }

    }
}
