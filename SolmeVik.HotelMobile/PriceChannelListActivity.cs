/*
 * Lists price channels through the generic info-list screen, searchable by Id or Name, with rows
 * drawn by InfoPriceChannelListViewAdapter.
 */
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.Entity;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.UI;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Үнийн жагсаалт", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class PriceChannelListActivity : BaseInfoListViewActivity<PriceChanel>
    {
        public PriceChannelListActivity()
        {
            ActivityId = "PriceChannelList";
            // Both model names use the entity's own spelling, PriceChanel.
            ListModelName = "PriceChanel";
            ModelName = "PriceChanel";
            SearchFormat = "(Id LIKE N'%{0}%' OR Name LIKE N'%{0}%')";
        }

        protected override InfoListViewAdapter<PriceChanel> GetInfoListViewAdapter(List<PriceChanel> list)
        {
            // As in the bank list, no dismiss action is given.
            return new InfoPriceChannelListViewAdapter(this, list, null);
        }
    }
}
