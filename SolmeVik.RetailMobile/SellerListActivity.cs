/*
 * Defines a seller list screen that relies entirely on the shared info-list base activity. The
 * constructor only sets the activity id and the BaseSeller model names that the base uses.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

using SolmeVik.Droid.UI;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Борлуулагч", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize))]
    public class SellerListActivity : BaseInfoListActivity
    {
        public SellerListActivity() : base()
        {
            this.ActivityId = "SellerList";
            this.ListModelName = "BaseSeller";
            this.ModelName = "BaseSeller";
        }
    }
}
