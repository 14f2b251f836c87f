/*
 * Lists a subset of hotel services through the generic info-list screen. Records of model
 * HotelService are limited by a HotelServiceTypePkId criterion and searchable by Id or Name, with
 * HotelServiceActivity as the entry form and InfoLaundryServiceListViewAdapter drawing the rows.
 */
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.Entity;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Угаалгын үйлчилгээ", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LaundryServiceListActivity : BaseInfoListViewActivity<HotelService>
    {
        public LaundryServiceListActivity()
        {
            ActivityId = "HotelServiceList";
            ListModelName = "HotelService";
            ModelName = "HotelService";
            // Only services whose HotelServiceTypePkId is 1 are listed.
            Criteria = "HotelServiceTypePkId = 1";
            SearchFormat = "(Id LIKE N'%{0}%' OR Name LIKE N'%{0}%')";
            // Names the form the base class uses for entries; the bank and price-channel lists set
            // none.
            EntryFormType = typeof(HotelServiceActivity);
        }

        protected override InfoListViewAdapter<HotelService> GetInfoListViewAdapter(List<HotelService> list)
        {
            return new InfoLaundryServiceListViewAdapter(this, list, null);
        }
    }
}
