/*
 * Registers the hotel block screen as a generic info activity bound to the "HotelBlock" model,
 * with ModelType telling the base class which entity class its records use.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.Entity;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Блок", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class HotelBlockActivity : BaseInfoActivity
    {
	    public HotelBlockActivity() {
            ActivityId = "HotelBlock";

            this.ModelName = "HotelBlock";
            this.ModelType = typeof(HotelBlock);
        }
    }
}
