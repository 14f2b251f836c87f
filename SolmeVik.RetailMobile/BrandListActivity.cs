/*
 * Brand list screen: the base list activity does the work, driven by the ActivityId and the
 * BaseBrand model names set in the constructor.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.UI;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Брендийн жагсаалт", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class BrandListActivity : BaseInfoListActivity
    {
        public BrandListActivity()
        {
            ActivityId = "BrandList";
            ListModelName = "BaseBrand";
            ModelName = "BaseBrand";            
        }
    }
}
