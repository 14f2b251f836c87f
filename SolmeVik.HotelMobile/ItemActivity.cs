/*
 * Declares an Android activity that shows the item layout and binds it to the Item entity under
 * the model name Item. It handles keyboard, orientation and screen-size changes itself instead of
 * being recreated.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.Entity;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Бараа", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ItemActivity : BaseInfoActivity
    {
        public ItemActivity()
        {
            ActivityId = "Item";
            LayoutName = "item";
            ModelName = "Item";
            ModelType = typeof(Item);
        }
    }
}
