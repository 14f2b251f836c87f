/*
 * Lists customers from the FinanceCustomerView model with a free-text search and draws each row
 * through InfoCustomerListViewAdapter; the querying and list handling come from
 * BaseInfoListViewActivity.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.HotelMobile.Entity;
using System.Collections.Generic;

namespace SolmeVik.HotelMobile
{
    [Activity(Label = "Харилцагчийн жагсаалт", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
    public class CustomerListActivity : BaseInfoListViewActivity<FinanceCustomerView>
    {
	    public CustomerListActivity() {
            ActivityId = "CustomerList";
            this.ListModelName = "FinanceCustomerView";

            this.ModelName = "FinanceCustomerView";

            // Every {0} takes the same typed text, so a term such as 99 matches when it appears
            // anywhere in Id, Name or Mobile.
            SearchFormat = "(Id LIKE N'%{0}%' OR Name LIKE N'%{0}%' OR Mobile LIKE N'%{0}%')";
        }

        protected override InfoListViewAdapter<FinanceCustomerView> GetInfoListViewAdapter(List<FinanceCustomerView> list)
        {
            return new InfoCustomerListViewAdapter(this, list, null);
        }
    }
}
