/*
 * Sets up the minibar list screen, which loads "MiniBar" records into the "minibar_list" layout
 * and opens MiniBarActivity as the entry form.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.UI;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Минибарны жагсаалт", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MiniBarListActivity : BaseInfoListActivity
    {
        public MiniBarListActivity()
        {
            this.ActivityId = "MiniBarList";
            this.ListModelName = "MiniBar";
            this.ModelName = "MiniBar";
            // Unlike the service list, no Criteria or SearchFormat is set here, so none is applied
            // by this class.
            this.LayoutName = "minibar_list";
            this.EntryFormType = typeof(MiniBarActivity);
        }
    }
}
