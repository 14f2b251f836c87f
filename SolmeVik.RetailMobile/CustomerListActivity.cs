/*
 * Sets up the shared info-list screen for customers with the activity id "CustomerMobileList", and
 * also names CustomerActivity as the entry form type for single records.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.UI;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Харилцагчийн жагсаалт", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class CustomerListActivity : BaseInfoListActivity
    {
        public CustomerListActivity()
        {
            ActivityId = "CustomerMobileList";
            ListModelName = "Customer";
            ModelName = "Customer";
            EntryFormType = typeof(CustomerActivity);
        }
    }
}
