/*
 * Sets up the shared info-list screen for warehouses, using "BaseWarehouse" as both list and model
 * name, with no entry form type set.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.UI;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Байршлын жагсаалт", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class WarehouseListActivity : BaseInfoListActivity
    {
        public WarehouseListActivity()
        {
            ActivityId = "WarehouseList";
            ListModelName = "BaseWarehouse";
            ModelName = "BaseWarehouse";
        }
    }
}
