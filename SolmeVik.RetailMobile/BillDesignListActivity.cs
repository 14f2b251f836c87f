/*
 * Registers a list screen for BillDesign records, built on BaseInfoListActivity, which is given
 * the activity id and the model names used for loading and listing.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.UI;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Биллийн дизайны жагсаалт", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class BillDesignListActivity : BaseInfoListActivity
    {
        public BillDesignListActivity()
        {
            ActivityId = "BillDesignList";
            ListModelName = "BillDesign";
            ModelName = "BillDesign";            
        }
    }
}
