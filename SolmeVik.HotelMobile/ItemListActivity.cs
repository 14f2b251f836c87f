/*
 * Configures the shared info-list screen for Item records: the constructor sets identifiers, a
 * search filter and the entry form type, and the adapter override supplies an
 * InfoItemListViewAdapter to render the list.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Interfaces;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using System.Collections.Generic;
using static Android.Views.View;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Барааны жагсаалт", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class ItemListActivity : BaseInfoListViewActivity<Item>, IAdapterActionListener
    {
        public ItemListActivity()
        {
            ActivityId = "ItemList";
            ListModelName = "Item";
            ModelName = "Item";
            // The {0} placeholder appears twice, so one search text matches as a substring of
            // either Id or Name; the N prefix marks a Unicode string literal.
            SearchFormat = @"(Id LIKE N'%{0}%' OR Name LIKE N'%{0}%')";
            EntryFormType = typeof(ItemActivity);
        }

        protected override Droid.UI.Adapters.InfoListViewAdapter<Item> GetInfoListViewAdapter(List<Item> list)
        {
            return new InfoItemListViewAdapter(this, list, null);
        }
    }
}
