/*
 * List screen for ItemGroup records, built on BaseInfoListActivity.
 */
using Android.App;
using Android.Content.PM;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Барааны бүлгийн жагсаалт", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ItemGroupListActivity : BaseInfoListActivity
    {
        public ItemGroupListActivity()
        {
            ActivityId = "ItemGroupList";
            ListModelName = "ItemGroup";
            ModelName = "ItemGroup";
        }

        /// <summary>
        /// Replaces the base column setup with a single Id column, so the grid shows only the code
        /// of each group.
        /// </summary>
        protected override void InitGridColumns()
        {
            GridUtils.AddColumn(GridControl, "Id", "Код");
        }


    }
}
