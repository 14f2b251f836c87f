/*
 * Sets up a room-service list screen that shows hotel services, leaving out those whose service
 * type key is 1 or 6. It lets the user search them by Id or name and opens HotelServiceActivity as
 * the entry form, with each row drawn by InfoHotelServiceListViewAdapter.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Adapters;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Өрөөний үйлчилгээ", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class HotelServiceListActivity : BaseInfoListViewActivity<Entity.HotelService>
    {
        public HotelServiceListActivity()
        {
            this.ActivityId = "HotelServiceList";
            this.ListModelName = "HotelService";
            this.ModelName = "HotelService";
            this.Criteria = "HotelServiceTypePkId != 1 AND HotelServiceTypePkId != 6";
            // The {0} placeholder appears twice, so the same search text is matched against both
            // Id and Name; the N prefix marks the patterns as Unicode literals.
            this.SearchFormat = "(Id LIKE N'%{0}%' OR Name LIKE N'%{0}%')";
            this.EntryFormType = typeof(HotelServiceActivity);
        }

        protected override InfoListViewAdapter<Entity.HotelService> GetInfoListViewAdapter(List<Entity.HotelService> list)
        {
            // No dismiss action is passed to the adapter.
            return new InfoHotelServiceListViewAdapter(this, list, null);
        }
    }
}
