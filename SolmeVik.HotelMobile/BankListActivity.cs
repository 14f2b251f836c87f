/*
 * Lists bank records through the generic info-list screen, set up entirely by the identifiers
 * assigned in the constructor, with each row drawn by InfoBankListViewAdapter.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.Entity;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.BusinessLogic;
using SolmeVik.FENVOTRO.BusinessLogic;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Банкны жагсаалт", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class BankListActivity : BaseInfoListViewActivity<Bank>
    {
        public BankListActivity()
        {
            ActivityId = "BankList";
            ListModelName = "Bank";
            ModelName = "Bank";
            // The single {0} slot appears in both LIKE clauses, so one search term is matched
            // against either Id or Name.
            SearchFormat = "(Id LIKE N'%{0}%' OR Name LIKE N'%{0}%')";
        }

        protected override InfoListViewAdapter<Bank> GetInfoListViewAdapter(List<Bank> list)
        {
            // No dismiss action is passed.
            return new InfoBankListViewAdapter(this, list, null);
        }
    }
}
