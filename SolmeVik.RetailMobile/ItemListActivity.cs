/*
 * Shows items in the shared info-list grid. It fills the grid from the in-memory
 * ConfigModel.ItemViews collection instead of the inherited loading path, turns on auto-search for
 * the search box, and adds a numeric sale price column after the inherited columns.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.RetailMobile.Entity;
using Syncfusion.SfDataGrid;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Барааны жагсаалт", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ItemListActivity : BaseInfoListActivity
    {
        public ItemListActivity()
        {
            ActivityId = "ItemList";
            ListModelName = "ItemView";
            ModelName = "ItemView";
        }

        public override void InitControls()
        {
            base.InitControls();

            sbeSearch.AllowAutoSearch = true;
        }

        protected override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                // No remote call is made here. The items come straight from ConfigModel.ItemViews,
                // so the grid shows whatever that collection holds at the time of loading.
                ModelList = ConfigModel.ItemViews;
                GridControl.ItemsSource = ModelList;

                // View can be null before the grid has built its view, so the refresh is skipped
                // in that case.
                if (GridControl.View != null)
                {
                    GridControl.View.Refresh();
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                // Runs on success and after an error is shown, so the loading indicator is always
                // closed.
                UserInterfaceUtils.CloseLoading();
            }
        }

        protected override void InitGridColumns()
        {
            base.InitGridColumns();
            // Appended after the base columns; the column is sized to its header and formatted as
            // numeric.
            GridUtils.AddColumn(GridControl, "SalePrice", "Худалдах үнэ", true, ColumnSizer.SizeToHeader, GridFieldType.NUMERIC);
        }
    }
}
