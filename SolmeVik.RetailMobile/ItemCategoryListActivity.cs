/*
 * Item category list screen: BaseInfoListActivity does the loading and display, configured only by
 * the id and BaseItemCategory model names set in the constructor.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.UI;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Барааны ангиллын жагсаалт", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ItemCategoryListActivity : BaseInfoListActivity
    {
        public ItemCategoryListActivity()
        {
            ActivityId = "ItemCategoryList";
            ListModelName = "BaseItemCategory";
            ModelName = "BaseItemCategory";
        }
    }
}
