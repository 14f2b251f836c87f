/*
 * Fragment for choosing a restaurant table: a hall grid picks which tables the table grid shows.
 * LoadData fetches every table and the open table orders, marks each table with HasDocument and
 * DocumentPkIds, then redraws the grid for the currently selected hall. Tapping a table opens a
 * bottom dialog whose buttons depend on whether the table has orders, its ActiveStatus and the
 * user's permissions; each button starts another activity or locks the table. selectedHallPosition
 * and selectedTablePosition link the grid click handlers, LoadData and the dialog. The static
 * MainLoadData lets other code reload the most recently constructed instance.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.RestaurantPOSMobile.Adapters;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;
using SolmeVik.RestaurantPOSMobile.Entity;
using SolmeVik.RestaurantPOSMobile.Entity.BusinessModel;
using SolmeVik.RestaurantPOSMobile.View;

namespace SolmeVik.RestaurantPOSMobile
{
    [Activity(Label = "Ширээний жагсаалт", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class TableChooseFragment : BaseFragment
    {
        /// <summary>
        /// Table grid; its adapter is replaced on every DrawTable, so row positions refer to the
        /// current hall's filtered list.
        /// </summary>
        private GridView GridView;

        private GridView GridViewHall;

        /// <summary>
        /// Recreated on each table tap by ShowDialog.
        /// </summary>
        private Dialog dialogMenu;

        private IMenuItem btnRefresh;

        /// <summary>
        /// Defaults to 0, so the first LoadData draws the first hall's tables.
        /// </summary>
        private int selectedHallPosition;

        /// <summary>
        /// Assigned in the constructor, so each new instance overwrites the previous one's
        /// delegate.
        /// </summary>
        public static Action MainLoadData;

        /// <summary>
        /// Tables of all halls; DrawTable filters it per hall.
        /// </summary>
        private List<TableView> tableList;

        public TableChooseFragment()
        {
            // -1 means no table has been tapped; every dialog action returns early while it is
            // negative.
            this.selectedTablePosition = -1;

            this.ActivityId = "TableChoose";

            this.LayoutName = "table_choose";

            MainLoadData = new Action(LoadData);

            this.HasOptionsMenu = true;
        }

        /// <summary>
        /// Index into the table grid's current adapter, not into tableList.
        /// </summary>
        private int selectedTablePosition;

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Item id 0 is the one OnOptionsItemSelected treats as refresh.
            btnRefresh = menu.Add(0, 0, 0, "Сэргээх");
            btnRefresh.SetShowAsAction(ShowAsAction.IfRoom);

            int color = Color.ParseColor("#ffffff");//0xff, 0xff, 0xff
            btnRefresh.SetIcon(ControlUtils.GetAlertDrawable(View.Context, "ic_refresh", 0, 96, 96, color));
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);

            // The refresh item reloads tables and orders; the method returns false whichever item
            // was chosen.
            if (item.ItemId == 0)
            {
                LoadData();
            }
            return false;
        }

        public override void InitControls()
        {
            try
            {
                // Without config nothing is set up, not even the base controls; without halls the
                // grids are never wired and LoadData is not called here.
                if (GeneralConfiguration.ConfigModel == null) return;
                base.InitControls();
                if (GeneralConfiguration.ConfigModel.Halls == null || !GeneralConfiguration.ConfigModel.Halls.Any()) return;

                this.GridViewHall = View.FindViewById<GridView>(Resource.Id.gridViewHall);
                this.GridView = View.FindViewById<GridView>(Resource.Id.gridView);

                // The hall adapter is built once from the configured halls and not rebuilt by
                // LoadData.
                this.GridViewHall.Adapter = new TableChooseListAdapter<Hall>(View.Context, GeneralConfiguration.ConfigModel.Halls, Dismiss);
                this.GridViewHall.ItemClick += (sender, e) =>
                {
                    // Stored so later LoadData calls redraw the same hall.
                    selectedHallPosition = e.Position;
                    var item = ((TableChooseListAdapter<Hall>)this.GridViewHall.Adapter).GetRow(e.Position);
                    DrawTable(item.PkId);
                };
                this.GridView.ItemClick += (sender, e) =>
                {
                    try
                    {
                        // Stored before opening the dialog, whose actions re-read the row at this
                        // position from the table adapter.
                        this.selectedTablePosition = e.Position;
                        var selectedTable = ((TableListAdapter<TableView>)this.GridView.Adapter).GetRow(e.Position);
                        this.ShowDialog(selectedTable);
                    }
                    catch
                    {
                    }
                };
                // LoadData is async void, so it returns at its first await and the first hall is
                // marked checked before the data arrives.
                this.LoadData();
                this.GridViewHall.SetItemChecked(0, true);
                this.GridViewHall.SetSelection(0);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(View.Context, ex, "Алдаа");
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reloads on every resume, so tables reflect orders changed in activities started from
            // this screen.
            LoadData();
        }

        private void DrawTable(long hallPkId)
        {
            // Example: tables in halls 1, 1 and 2 with hallPkId 1 give a two-row adapter, and
            // positions 0 and 1 map to those two tables.
            this.GridView.Adapter = new TableListAdapter<TableView>(View.Context, this.tableList.Where(a => a.HallPkId == hallPkId).ToList(), Dismiss);
        }


        /// <summary>
        /// Fetches open orders and all tables, marks which tables have orders, then redraws the
        /// selected hall; errors are shown and the loading indicator is closed in every case.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(View.Context);
                List<OrderTable> tableOrders;
                using (var businessLogic = new RestaurantPOSMobileBusinessLogic())
                {
                    tableOrders = await businessLogic.GetTableOrder();
                    this.tableList = await businessLogic.GetAll<TableView>("", "");
                    this.tableList.ForEach(a =>
                    {
                        // Clears flags first so tables whose orders are gone lose their mark on
                        // reload.
                        a.HasDocument = false;
                    });

                    this.tableList.ForEach(a =>
                    {
                        // Example: orders with TablePkId 5 mark table PkId 5 and copy
                        // DocumentPkIds from the first such order only; later orders for the same
                        // table are ignored.
                        if (tableOrders.Any(x => x.TablePkId == a.PkId))
                        {
                            a.HasDocument = true;
                            a.DocumentPkIds = tableOrders.Where(x => x.TablePkId == a.PkId).FirstOrDefault().DocumentPkIds;
                        }
                    });
                }
                // Depends on the hall adapter set in InitControls and on selectedHallPosition
                // being a valid row in it.
                DrawTable(((TableChooseListAdapter<Hall>)this.GridViewHall.Adapter).GetRow(this.selectedHallPosition).PkId);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(View.Context, ex, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Empty callback handed to the adapters.
        /// </summary>
        public void Dismiss()
        {

        }

        /// <summary>
        /// Builds a bottom dialog of actions for the tapped table; every action re-reads the table
        /// from the grid by selectedTablePosition rather than using selectedTable.
        /// </summary>
        private void ShowDialog(TableView selectedTable)
        {
            List<ButtonListModel> list = new List<ButtonListModel>();

            dialogMenu = new Dialog(View.Context);
            this.dialogMenu.SetContentView(Resource.Layout.menu_dialog);

            Button button = (Button)this.dialogMenu.FindViewById(Resource.Id.btnClose);
            GridView gvMenu = (GridView)this.dialogMenu.FindViewById(Resource.Id.gridView);
            TextView MenuName = (TextView)this.dialogMenu.FindViewById(Resource.Id.MenuName);

            button.Click += (a, b) =>
            {
                dialogMenu.Dismiss();
            };

            // Three cases: a table with orders gets order actions filtered by permission, an
            // order-free table with ActiveStatus YES gets only lock, any other table gets choose
            // plus lock.
            if (selectedTable.HasDocument)
            {
                list.Add(new ButtonListModel() { Id = "btnChooseOrder", Name = "Захиалга сонгох", ImageName = "order" });
                if (ApplicationUtils.HasPermission("MainFragment", "DeleteSale"))
                {
                    list.Add(new ButtonListModel() { Id = "btnDelete", Name = "Захиалга устгах", ImageName = "trash" });
                }
                if (ApplicationUtils.HasPermission("MainFragment", "Payment"))
                {
                    list.Add(new ButtonListModel() { Id = "btnPayment", Name = "Төлбөр төлөх", ImageName = "payment" });
                }
                if (ApplicationUtils.HasPermission("MainFragment", "ChangeTable"))
                {
                    list.Add(new ButtonListModel() { Id = "btnChangeTable", Name = "Ширээ солих", ImageName = "move" });
                }
                if (ApplicationUtils.HasPermission("MainFragment", "ChangeCashier"))
                {
                    list.Add(new ButtonListModel() { Id = "btnChangeCashier", Name = "Зөөгч шилжүүлэх", ImageName = "job" });
                }
                if (ApplicationUtils.HasPermission("MainFragment", "SplitGuest"))
                {
                    list.Add(new ButtonListModel() { Id = "btnSplitGuest", Name = "Зочдоор салгах", ImageName = "rotation" });
                }
                if (ApplicationUtils.HasPermission("MainFragment", "JoinOrder"))
                {
                    list.Add(new ButtonListModel() { Id = "btnJoinOrder", Name = "Захиалга нэгтгэх", ImageName = "integration" });
                }
                if (ApplicationUtils.HasPermission("MainFragment", "Print"))
                {
                    list.Add(new ButtonListModel() { Id = "btnPrint", Name = "Хэвлэх", ImageName = "printer" });
                }
            }
            else if (selectedTable.ActiveStatus == EntityStatus.YES)
            {
                if (ApplicationUtils.HasPermission("MainFragment", "LockTable"))
                {
                    list.Add(new ButtonListModel() { Id = "btnLockTable", Name = "Ширээ түгжих", ImageName = "payment" });
                }
            }
            else
            {
                // Choosing a table needs no permission; locking does.
                list.Add(new ButtonListModel() { Id = "btnChooseTable", Name = "Ширээ сонгох", ImageName = "payment" });
                if (ApplicationUtils.HasPermission("MainFragment", "LockTable"))
                {
                    list.Add(new ButtonListModel() { Id = "btnLockTable", Name = "Ширээ түгжих", ImageName = "payment" });
                }
            }

            // Clicks dispatch on the row's Id; an Id with no branch below does nothing and leaves
            // the dialog open.
            gvMenu.Adapter = new MenuListAdapter<ButtonListModel>(View.Context, list, Dismiss);
            gvMenu.ItemClick += async (s, e) =>
            {
                try
                {
                    // The early returns below are inside try, so the finally still closes this
                    // loading indicator.
                    UserInterfaceUtils.ShowLoading(View.Context);
                    var menu = ((MenuListAdapter<ButtonListModel>)gvMenu.Adapter).GetRow(e.Position);
                    if (menu.Id == "btnDelete")
                    {
                        if (this.selectedTablePosition < 0) return;
                        TableView item = ((TableListAdapter<TableView>)this.GridView.Adapter).GetRow(this.selectedTablePosition);
                        if (item.DocumentPkIds == null || !item.DocumentPkIds.Any()) return;

                        // Only the first order id is passed, together with LoadData as a callback.
                        RestaurantPOSDroidUtils.DelOrder(item.DocumentPkIds[0], Activity, true, LoadData);
                        dialogMenu.Dismiss();
                    }
                    else if (menu.Id == "btnChooseOrder")
                    {
                        if (this.selectedTablePosition < 0) return;
                        TableView item = ((TableListAdapter<TableView>)this.GridView.Adapter).GetRow(this.selectedTablePosition);
                        // With several orders on the table nothing opens and the dialog stays
                        // open.
                        if (item.DocumentPkIds.Count == 1)
                        {
                            ActivityUtils.StartActivity<SaleActivity>(View.Context, new Dictionary<string, object>() { { "PkId", item.DocumentPkIds[0] } });
                            dialogMenu.Dismiss();
                        }
                    }
                    else if (menu.Id == "btnPrint")
                    {
                        if (this.selectedTablePosition < 0) return;
                        TableView item = ((TableListAdapter<TableView>)this.GridView.Adapter).GetRow(this.selectedTablePosition);
                        if (item.DocumentPkIds.Count == 1)
                        {
                            ActivityUtils.StartActivity<PrintActivity>(View.Context, new Dictionary<string, object>() { { "PkId", item.DocumentPkIds[0] } });
                            dialogMenu.Dismiss();
                        }
                    }
                    else if (menu.Id == "btnChooseTable")
                    {
                        if (this.selectedTablePosition < 0) return;
                        // Awaited before the sale opens; if it throws, the catch shows the error
                        // and no sale starts.
                        await RestaurantPOSUtils.AllowSaveBill(GeneralConfiguration.ConfigModel.CashierDocumentDate, EntityStatus.ADDED, "Өмнөх өдрийн хаалт хийгдээгүй байна.");

                        TableView item = ((TableListAdapter<TableView>)this.GridView.Adapter).GetRow(this.selectedTablePosition);

                        // A new sale receives the whole table under "Table", while existing orders
                        // are opened by "PkId".
                        ActivityUtils.StartActivity<SaleActivity>(View.Context, new Dictionary<string, object>() { { "Table", item } });
                        dialogMenu.Dismiss();
                    }
                    else if (menu.Id == "btnChangeTable")
                    {
                        if (this.selectedTablePosition < 0) return;
                        TableView item = ((TableListAdapter<TableView>)this.GridView.Adapter).GetRow(this.selectedTablePosition);

                        ActivityUtils.StartActivity<TableListActivity>(View.Context, new Dictionary<string, object>() { { "SelectedTable", item } });
                        dialogMenu.Dismiss();
                    }
                    else if (menu.Id == "btnChangeCashier")
                    {
                        if (this.selectedTablePosition < 0) return;
                        TableView item = ((TableListAdapter<TableView>)this.GridView.Adapter).GetRow(this.selectedTablePosition);

                        // Uses the first order id only.
                        ActivityUtils.StartActivity<WaiterListActivity>(View.Context, new Dictionary<string, object>() { { "DocumentPkId", item.DocumentPkIds[0] } });
                        dialogMenu.Dismiss();
                    }
                    else if (menu.Id == "btnLockTable")
                    {
                        if (this.selectedTablePosition < 0) return;

                        TableView item = ((TableListAdapter<TableView>)this.GridView.Adapter).GetRow(this.selectedTablePosition);
                        using (var businessLogic = new RestaurantPOSMobileBusinessLogic())
                        {
                            // The success notice shows only when the result is true; the dialog
                            // closes and data reloads either way.
                            var result = await businessLogic.LockTable(item);
                            if (result)
                            {
                                UserInterfaceUtils.ShowNotificationInfo(View.Context, "Амжилттай", "Амжилттай.");
                            }
                        }
                        dialogMenu.Dismiss();
                        this.LoadData();
                    }
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(View.Context, ex, "Алдаа");
                }
                finally
                {
                    UserInterfaceUtils.CloseLoading();
                }
            };

            // -1 and -2 are match-parent width and wrap-content height.
            this.dialogMenu.Window.SetLayout(-1, -2);
            this.dialogMenu.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            WindowManagerLayoutParams wmlp = dialogMenu.Window.Attributes;
            wmlp.WindowAnimations = Resource.Style.dialogAnimation;
            wmlp.Gravity = GravityFlags.Bottom; // Показывает диалоговое окно в нижней части экрана
            // The AND keeps only the DimBehind bit, and only if it was already set; every other
            // window flag is cleared.
            wmlp.Flags &= WindowManagerFlags.DimBehind;

            // Clears the table highlight on any dismissal, whether from the close button or an
            // action; selectedTablePosition keeps its value.
            this.dialogMenu.DismissEvent += (a, b) =>
            {
                this.GridView.ClearChoices();
                ((BaseAdapter)this.GridView.Adapter).NotifyDataSetChanged();
            };
            this.dialogMenu.Show();
        }
    }
}
