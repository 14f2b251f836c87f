/*
 * Two info-list screens, one for stores and one for POS terminals. Each sets only its ActivityId
 * and uses the same name for both ListModelName and ModelName, leaving all list behaviour to
 * BaseInfoListActivity. ConfigurationChanges lets Android keep the activity running on rotation,
 * screen-size or keyboard changes instead of recreating it.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using android = Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.BusinessLogic.Interfaces;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using Newtonsoft.Json.Linq;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Дэлгүүрийн жагсаалт", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class StoreListActivity : BaseInfoListActivity
    {
        public StoreListActivity()
        {
            ActivityId = "StoreList";
            ListModelName = "StoreView";
            ModelName = "StoreView";
        }
    }

    [Activity(Label = "ПОС-ын жагсаалт", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class POSListActivity : BaseInfoListActivity
    {
        public POSListActivity()
        {
            ActivityId = "POSList";
            ListModelName = "POS";
            ModelName = "POS";
        }
    }
}
