/*
 * Declares the hotel-block list screen purely through its base list activity. The constructor sets
 * the activity id and the list and model names to HotelBlock, and uses HotelBlockActivity as the
 * entry form type.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Өрөөний төлөв", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public class HotelBlockListActivity : BaseInfoListActivity
    {
        public HotelBlockListActivity()
        {
            ActivityId = "HotelBlockList";
            ListModelName = "HotelBlock";
            ModelName = "HotelBlock";
            EntryFormType = typeof(HotelBlockActivity);
        }
    }
}
