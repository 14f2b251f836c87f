/*
 * Registers a list screen built on the shared info-list behaviour, set up only by its activity id
 * and the model name "Bank", used for both list and model.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.UI;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Банкны жагсаалт", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class BankListActivity : BaseInfoListActivity
    {
        public BankListActivity()
        {
            ActivityId = "BankList";
            ListModelName = "Bank";
            ModelName = "Bank";
        }
    }
}
