/*
 * Shows the restaurant's halls and tables in two grids and lets the user act on one table through
 * a dialog at the bottom of the screen. LoadData fetches every table and the open table orders,
 * marks which tables hold an order, and has DrawTable show the tables of the hall at
 * selectedHallPosition. Tapping a table stores its position in selectedTablePosition and opens
 * ShowDialog, which lists only the actions that the table's state and the user's permissions
 * allow. GvMenu_ItemClick then reads the same position back to act or to open another activity.
 * ActionInProgress is set on a table tap and cleared only when the dialog is dismissed, so one
 * dialog opens at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.RestaurantPOSMobile.Adapters;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;
using SolmeVik.RestaurantPOSMobile.Entity;

namespace SolmeVik.RestaurantPOSMobile.View
{
    [Activity(ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = (ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden), Label = "Ширээний жагсаалт")]
    public class TableChooseActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Grid of tables for the chosen hall; its adapter is replaced on every DrawTable call.
        /// </summary>
        private GridView GridView;
        /// <summary>
        /// Grid of halls from the configuration; its adapter is set once in InitControls and is
        /// read by LoadData to find the selected hall.
        /// </summary>
        private GridView GridViewHall;
        private Dialog dialogMenu;
        /// <summary>
        /// All tables from the last LoadData, with HasDocument, WaiterPkId and DocumentPkIds filled
        /// from the open orders; DrawTable filters this list by hall.
        /// </summary>
        private List<TableView> tableList;
        IMenuItem btnRefresh;
        /// <summary>
        /// Position of the tapped table within the current hall's grid, not within tableList. It is
        /// -1 until a table is tapped, and every dialog action returns early while it is negative.
        /// </summary>
        private int selectedTablePosition = -1;
        /// <summary>
        /// Defaults to 0, so the first hall is shown until another is tapped, matching the
        /// SetItemChecked(0) call in InitControls.
        /// </summary>
        private int selectedHallPosition;

        public TableChooseActivity()
        {
            this.ActivityId = "TableChoose";
            this.LayoutName = "table_choose";
        }

        protected override void InitToolBar(IMenu menu)
        {
            // The item is added with item id 0, which OnOptionsItemSelected checks to trigger a
            // reload.
            btnRefresh = menu.Add(0, 0, 0, "Сэргээх");
            btnRefresh.SetShowAsAction(ShowAsAction.Always);
            var color = (int)Color.ParseColor("#ffffff");
            btnRefresh.SetIcon(ControlUtils.GetAlertDrawable(this, "ic_refresh", 0, 96, 96, color));
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);
            // Id 0 is the refresh item from InitToolBar; the base handler still runs first for
            // every item.
            if (item.ItemId == 0)
            {
                this.LoadData();
            }
            return false;
        }

        public override void InitControls()
        {
            try
            {
                if (GeneralConfiguration.ConfigModel == null)
                {
                    this.Finish();
                }
                base.InitControls();

                // Without any hall, the grids are left without adapters or click handlers.
                if (GeneralConfiguration.ConfigModel.Halls == null
                    || !GeneralConfiguration.ConfigModel.Halls.Any())
                {
                    return;
                }

                GridViewHall = FindViewById<GridView>(Resource.Id.gv_Area_Table);
                GridView = FindViewById<GridView>(Resource.Id.gv_Table);
                GridViewHall.Adapter = new TableChooseListAdapter<Hall>(this, GeneralConfiguration.ConfigModel.Halls, Dismiss);
                // A hall tap remembers its position so that later reloads redraw the same hall,
                // then shows that hall's tables by its PkId.
                GridViewHall.ItemClick += (sender, e) =>
                {
                    selectedHallPosition = e.Position;
                    DrawTable(((GridViewHall.Adapter as TableChooseListAdapter<Hall>).GetRow(e.Position) as BaseEntity).PkId);
                };
                GridView.ItemClick += (sender, e) =>
                {
                    // Ignores taps while an earlier table's dialog is still open; the flag is
                    // cleared in the dialog's DismissEvent.
                    if (this.ActionInProgress)
                    {
                        return;
                    }

                    try
                    {
                        this.ActionInProgress = true;

                        selectedTablePosition = e.Position;
                        var tableValue = (GridView.Adapter as TableListAdapter<TableView>).GetRow(e.Position);
                        ShowDialog(tableValue);
                    }
                    catch { }
                };
                // Loads tables and orders; DrawTable runs at the end of LoadData using
                // selectedHallPosition, which is 0 at this point.
                this.LoadData();

                // Highlights the first hall so the check mark matches the default
                // selectedHallPosition of 0.
                GridViewHall.SetItemChecked(0, true);
                GridViewHall.SetSelection(0);
            }
            catch (Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Алдаа");
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Reloads on every resume, so table states refresh after returning from the sale,
            // print, table or waiter screens this activity opens.
            LoadData();
        }

        /// <summary>
        /// Rebuilds the table grid from the cached tableList, keeping only tables whose HallPkId
        /// equals the given hall; a hall with no tables gets an empty grid.
        /// </summary>
        private void DrawTable(long hallPkId)
        {
            GridView.Adapter = new TableListAdapter<TableView>
                    (this, this.tableList.Where(a => a.HallPkId == hallPkId).ToList(), () => Dismiss());
        }

        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                using (var businessLogic = new RestaurantPOSMobileBusinessLogic())
                {
                    // Orders are fetched before tables, and both awaits finish before tableList is
                    // marked and redrawn.
                    var tableOrders = await businessLogic.GetTableOrder();
                    this.tableList = await businessLogic.GetAll<TableView>(string.Empty, string.Empty);
                    // Every table starts unmarked, whatever value came back from GetAll, so only
                    // the tables matched below count as having an order.
                    this.tableList.ForEach(a =>
                    {
                        a.HasDocument = false;
                    });

                    this.tableList.ForEach(a =>
                    {
                        // A table is marked when at least one order has its PkId as TablePkId.
                        // Waiter and document ids come from the first such order, e.g. two orders
                        // for table 7 give table 7 the first order's DocumentPkIds.
                        if (tableOrders.Any(x => x.TablePkId == a.PkId))
                        {
                            a.HasDocument = true;
                            a.WaiterPkId = tableOrders.Where(x => x.TablePkId == a.PkId).FirstOrDefault()?.WaiterPkId;
                            a.DocumentPkIds = tableOrders.Where(x => x.TablePkId == a.PkId).FirstOrDefault()?.DocumentPkIds;
                        }
                    });
                }
                // Redraws with the hall at selectedHallPosition, so the current hall stays shown
                // after a refresh.
                this.DrawTable(((GridViewHall.Adapter as TableChooseListAdapter<Hall>).GetRow(selectedHallPosition) as BaseEntity).PkId);
            }
            catch (Exception e)
            {
                UserInterfaceUtils.ShowError(this, e, "Алдаа");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Passed to the adapters as their dismiss callback; it does nothing.
        /// </summary>
        public void Dismiss()
        {
        }

        private void ShowDialog(TableView selectedTable)
        {
            // Holds the dialog's action buttons for the table's state; MenuListAdapter shows them
            // in the order they are added.
            var datasource = new List<ButtonListModel>();

            this.dialogMenu = new Dialog(this);
            this.dialogMenu.SetContentView(Resource.Layout.dialog_menu);

            var btnOje = (Button)this.dialogMenu.FindViewById(Resource.Id.btnOje);
            var gvMenu = (GridView)this.dialogMenu.FindViewById(Resource.Id.gvMenu);
            var txtTableName = (TextView)this.dialogMenu.FindViewById(Resource.Id.txtTableName);
            txtTableName.Text = selectedTable.Name;

            btnOje.Click += (a, b) =>
            {
                this.dialogMenu.Dismiss();
            };

            // A table holding an order gets only order actions. Each is enabled by a check against
            // that order's waiter, except Print, which is a plain permission check.
            if (selectedTable.HasDocument)
            {
                if (RestaurantPOSDroidUtils.AllowEditOrder(selectedTable.WaiterPkId))
                {
                    datasource.Add(new ButtonListModel()
                    {
                        Id = "btnChooseOrder",
                        Name = "Захиалга сонгох",
                        ImageName = "order"
                    });
                }

                if (RestaurantPOSDroidUtils.AllowDeleteSale(selectedTable.WaiterPkId))
                {
                    datasource.Add(new ButtonListModel()
                    {
                        Id = "btnDelete",
                        Name = "Захиалга устгах",
                        ImageName = "trash"
                    });
                }

                if (RestaurantPOSDroidUtils.AllowPayment(selectedTable.WaiterPkId))
                {
                    datasource.Add(new ButtonListModel()
                    {
                        Id = "btnPayment",
                        Name = "Төлбөр төлөх",
                        ImageName = "payment"
                    });
                }

                if (RestaurantPOSDroidUtils.AllowChangeTable(selectedTable.WaiterPkId))
                {
                    datasource.Add(new ButtonListModel()
                    {
                        Id = "btnChangeTable",
                        Name = "Ширээ солих",
                        ImageName = "move"
                    });
                }

                if (RestaurantPOSDroidUtils.AllowChangeCashier(selectedTable.WaiterPkId))
                {
                    datasource.Add(new ButtonListModel()
                    {
                        Id = "btnChangeCashier",
                        Name = "Зөөгч шилжүүлэх",
                        ImageName = "job"
                    });
                }

                if (RestaurantPOSDroidUtils.AllowSplitGuest(selectedTable.WaiterPkId))
                {
                    datasource.Add(new ButtonListModel()
                    {
                        Id = "btnSplitGuest",
                        Name = "Зочдоор салгах",
                        ImageName = "rotation"
                    });
                }

                if (RestaurantPOSDroidUtils.AllowJoinOrder(selectedTable.WaiterPkId))
                {
                    datasource.Add(new ButtonListModel()
                    {
                        Id = "btnJoinOrder",
                        Name = "Захиалга нэгтгэх",
                        ImageName = "integration"
                    });
                }

                if (ApplicationUtils.HasPermission("MainFragment", "Print"))
                {
                    datasource.Add(new ButtonListModel()
                    {
                        Id = "btnPrint",
                        Name = "Хэвлэх",
                        ImageName = "printer"
                    });
                }
            }
            else if (selectedTable.ActiveStatus == EntityStatus.YES)
            {
                // This branch is for a table without an order whose ActiveStatus is YES: only
                // locking is offered, and only with the LockTable permission.
                if (ApplicationUtils.HasPermission("MainFragment", "LockTable"))
                {
                    datasource.Add(new ButtonListModel()
                    {
                        Id = "btnLockTable",
                        Name = "Ширээ түгжих",
                        ImageName = "payment"
                    });
                }
            }
            else
            {
                // Any other table without an order can always be chosen, which leads to
                // GuestChooseActivity, and can be locked with the permission.
                datasource.Add(new ButtonListModel()
                {
                    Id = "btnChooseTable",
                    Name = "Ширээ сонгох",
                    ImageName = "payment"
                });
                if (ApplicationUtils.HasPermission("MainFragment", "LockTable"))
                {
                    datasource.Add(new ButtonListModel()
                    {
                        Id = "btnLockTable",
                        Name = "Ширээ түгжих",
                        ImageName = "payment"
                    });
                }
            }

            gvMenu.Adapter = new MenuListAdapter<ButtonListModel>(this, datasource, Dismiss);
            gvMenu.ItemClick += GvMenu_ItemClick;
            // The dialog spans the screen width, sits at the bottom over a transparent background
            // and appears with DialogAnimation.
            dialogMenu.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            dialogMenu.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            WindowManagerLayoutParams wmlp = this.dialogMenu.Window.Attributes;
            wmlp.WindowAnimations = Resource.Style.DialogAnimation;
            wmlp.Gravity = GravityFlags.Bottom;
            // The AND keeps DimBehind only if it is already set and clears every other flag on the
            // window.
            wmlp.Flags &= WindowManagerFlags.DimBehind;

            // Dismissal by any path clears the table highlight and releases ActionInProgress,
            // which lets the next table tap open a dialog.
            this.dialogMenu.DismissEvent += (a, b) =>
            {
                GridView.ClearChoices();

                (GridView.Adapter as TableListAdapter<TableView>).NotifyDataSetChanged();
                this.ActionInProgress = false;
            };

            this.dialogMenu.Show();
        }

        /// <summary>
        /// Runs the tapped action by its Id, reading the table through selectedTablePosition from
        /// the current table grid. The outer catch shows exceptions from any branch as errors,
        /// including those from awaited calls.
        /// </summary>
        private async void GvMenu_ItemClick(object s, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var gvMenu = s as GridView;
                var selectedMenu = (gvMenu.Adapter as MenuListAdapter<ButtonListModel>).GetRow(e.Position);

                if (selectedMenu.Id == "btnDelete")
                {
                    if (selectedTablePosition < 0)
                    {
                        return;
                    }
                    TableView tableView = (this.GridView.Adapter as TableListAdapter<TableView>).GetRow(selectedTablePosition);
                    // Deletion needs at least one order document. Only the first of DocumentPkIds
                    // is passed to DelOrder, whose callback reloads the tables.
                    if (tableView.DocumentPkIds == null
                        || !tableView.DocumentPkIds.Any())
                    {
                        return;
                    }

                    RestaurantPOSDroidUtils.DelOrder(tableView.DocumentPkIds[0], this, true, () => LoadData());                    
                    this.dialogMenu.Dismiss();
                }
                else if (selectedMenu.Id == "btnChooseOrder")
                {
                    if (selectedTablePosition < 0)
                    {
                        return;
                    }
                    TableView tableView = (this.GridView.Adapter as TableListAdapter<TableView>).GetRow(selectedTablePosition);
                    // Opens the sale screen only when the table has exactly one order; with more,
                    // the tap does nothing and the dialog stays open.
                    if (tableView.DocumentPkIds.Count == 1)
                    {
                        ActivityUtils.StartActivity(typeof(SaleActivity), this,
                                                   new Dictionary<string, object>() {
                            { "PkId",tableView.DocumentPkIds[0]}
                        });
                        this.dialogMenu.Dismiss();
                    }
                }
                else if (selectedMenu.Id == "btnPrint")
                {
                    if (selectedTablePosition < 0)
                    {
                        return;
                    }
                    TableView tableView = (this.GridView.Adapter as TableListAdapter<TableView>).GetRow(selectedTablePosition);
                    // Follows the same single-order rule as choosing an order, but opens the print
                    // screen.
                    if (tableView.DocumentPkIds.Count == 1)
                    {
                        ActivityUtils.StartActivity(typeof(PrintActivity), this,
                                                   new Dictionary<string, object>() {
                            { "PkId",tableView.DocumentPkIds[0]}
                        });
                        this.dialogMenu.Dismiss();
                    }
                }
                else if (selectedMenu.Id == "btnChooseTable")
                {
                    if (selectedTablePosition < 0)
                    {
                        return;
                    }
                    // Checks the cashier document date before a bill is started. If this call
                    // throws, the outer catch shows the error and no guest screen opens. The
                    // message says the previous day's closing has not been done.
                    await RestaurantPOSUtils.AllowSaveBill(GeneralConfiguration.ConfigModel.CashierDocumentDate, EntityStatus.ADDED, "Өмнөх өдрийн хаалт хийгдээгүй байна.");

                    var selectedTable = (this.GridView.Adapter as TableListAdapter<TableView>)[selectedTablePosition];
                    ActivityUtils.StartActivity(typeof(GuestChooseActivity), this,
                                                    new Dictionary<string, object>() {
                        { "Table", selectedTable}
                    });
                    this.dialogMenu.Dismiss();

                    // Unlike the other actions, choosing a table also closes this activity after
                    // starting GuestChooseActivity.
                    this.Finish();
                }
                else if (selectedMenu.Id == "btnChangeTable")
                {
                    if (selectedTablePosition < 0)
                    {
                        return;
                    }
                    var selectedTable = (this.GridView.Adapter as TableListAdapter<TableView>)[selectedTablePosition];
                    ActivityUtils.StartActivity(typeof(TableListActivity), this,
                                                   new Dictionary<string, object>() {
                        { "SelectedTable", selectedTable}
                    });
                    this.dialogMenu.Dismiss();
                }
                else if (selectedMenu.Id == "btnChangeCashier")
                {
                    if (selectedTablePosition < 0)
                    {
                        return;
                    }
                    var selectedTable = (this.GridView.Adapter as TableListAdapter<TableView>)[selectedTablePosition];
                    // Passes only the first order document to the waiter list.
                    ActivityUtils.StartActivity(typeof(WaiterListActivity), this,
                                                   new Dictionary<string, object>() {
                        { "DocumentPkId", selectedTable.DocumentPkIds[0]}
                    });
                    this.dialogMenu.Dismiss();
                }
                else if (selectedMenu.Id == "btnLockTable")
                {
                    try
                    {
                        UserInterfaceUtils.ShowLoading(this);
                        // Returning here still runs the finally block, so the loading indicator is
                        // closed.
                        if (selectedTablePosition < 0)
                        {
                            return;
                        }
                        var selectedTable = (this.GridView.Adapter as TableListAdapter<TableView>)[selectedTablePosition];
                        using (var businessLogic = new RestaurantPOSMobileBusinessLogic())
                        {
                            var saved = await businessLogic.LockTable(selectedTable);
                            if (saved)
                            {
                                UserInterfaceUtils.ShowNotificationInfo(this, "Амжилттай", "Амжилттай.");
                            }
                        }
                        // The dialog is dismissed and the tables reloaded whether or not LockTable
                        // reported success; only the notification depends on it.
                        this.dialogMenu.Dismiss();
                        this.LoadData();
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }
                    finally
                    {
                        UserInterfaceUtils.CloseLoading();
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
