/*
 * Shows a grid of item balances for one retail location and one balance status. Both values are
 * read from the extras of the intent that started the activity. The constructor sets the layout
 * and activity names, and InitControls adds four grid columns. OnLoadActivity then calls LoadData,
 * which awaits the business logic's result and binds it to the grid while a loading indicator is
 * shown.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Views;
using AndroidX.Core.Content;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using Syncfusion.SfDataGrid;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Бараа материалын үлдэгдэл /тоо хэмжээгээр/",ScreenOrientation = ScreenOrientation.Portrait )]
    public class ItemBalanceByQtyActivity : BaseAppCompatActivity
    {
        private global::SolmeVik.Droid.Controls.Inherited.GridControl gridControl;
        public ItemBalanceByQtyActivity()
        {
            LayoutName = "item_balance_by_qty";
            ActivityId = "ItemBalanceByQty";
        }
        public override void InitControls()
        {
            try
            {
                base.InitControls();

                gridControl = FindViewById<global::SolmeVik.Droid.Controls.Inherited.GridControl>(Resource.Id.ItemBalanceByQtyGridControl);

                // The first argument of each AddColumn is the row property shown in that column
                // and the second is its header caption.
                gridControl.AddColumn("WarehouseName", "Байршил");
                gridControl.AddColumn("Id", "Барааны код");
                gridControl.AddColumn("Name", "Барааны нэр");
                gridControl.AddColumn("EndQty", "Үлдэгдэл");

                // AdjustResize makes the window shrink instead of being covered when the soft
                // keyboard opens.
                Window.SetSoftInputMode(SoftInput.AdjustResize);
            }
            catch (Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Алдаа");
            }
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();

            LoadData();
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new RetailMobileBusinessLogic())
                {
                    // These keys match the dictionary that ItemResourceActivity's click handlers
                    // pass to ActivityUtils.StartActivity, which carries the warehouse PkId and
                    // one status code.
                    var retailPkId = this.Intent.GetObject<long>("RetailPkId");
                    var balanceStatus = this.Intent.GetObject<string>("BalanceStatus");

                    // ItemsSource is replaced with the new result, and View.Refresh then makes the
                    // grid redraw from it.
                    var result = await businessLogic.GetItemBalance(retailPkId, balanceStatus);

                    ((SfDataGrid)gridControl).ItemsSource = result;
                    ((SfDataGrid)gridControl).View.Refresh();
                }
            }
            catch (Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Алдаа");
            }
            finally
            {
                // The indicator closes in finally, so it goes away after a successful load and
                // after ShowError alike.
                UserInterfaceUtils.CloseLoading();
            }
        }
    }
}
