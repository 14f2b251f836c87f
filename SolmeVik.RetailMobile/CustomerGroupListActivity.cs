/*
 * Defines a customer group list screen on top of the shared info-list base activity. The
 * constructor sets the identifiers the base uses, and the override adds one grid column that binds
 * the Id property under a code header.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Харилцагчийн бүлгийн жагсаалт", ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize))]
    public class CustomerGroupListActivity : BaseInfoListActivity
    {
        public CustomerGroupListActivity() : base()
        {
            this.ActivityId = "CustomerGroupList";
            this.ModelName = "CustomerGroup";
            this.ListModelName = "CustomerGroup";
        }

        protected override void InitGridColumns()
        {
            GridUtils.AddColumn(GridControl, "Id", "Код"); 
        }
    }
}
