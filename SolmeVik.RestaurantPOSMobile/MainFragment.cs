using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.RestaurantPOS;
using SolmeVik.RestaurantPOSMobile.Adapters;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;
using SolmeVik.RestaurantPOSMobile.Entity;
using SolmeVik.RestaurantPOSMobile.Entity.BusinessModel;
using SolmeVik.RestaurantPOSMobile.View;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.RestaurantPOSMobile
{
    /// <summary>
    /// Shows the order headers in a grid. The options menu refreshes the list and switches between
    /// the two order lists. Tapping an order opens a bottom dialog whose actions depend on the
    /// row's waiter permissions.
    /// </summary>
    public class MainFragment : BaseFragment
    {
        private GridView gvOrder;
        int selectedOrderPosition = -1;
        IMenuItem btnRefresh;
        IMenuItem btnShowAll;

        FloatingActionButton btnAdd;
        bool showAllList = false;
        public static Action MainLoadData;

        public MainFragment() : base()
        {
            ActivityId = "MainFragment";
            LayoutName = "main_fragment";
            // Each new instance overwrites this static hook, so callers always reload the most
            // recently constructed fragment.
            MainLoadData = LoadData;
            HasOptionsMenu = true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {

            // Item ids 0 and 1 are the values OnOptionsItemSelected matches on, so both places
            // must change together.
            btnRefresh = menu.Add(0, 0, 0, "Сэргээх");
            btnRefresh.SetShowAsAction(ShowAsAction.Always);
            int color = Color.ParseColor("#ffffff");
            btnRefresh.SetIcon(ControlUtils.GetAlertDrawable(View.Context, "ic_refresh", 0, 96, 96, color));


            btnShowAll = menu.Add(0, 1, 1, "Бүх захиалга");
            btnShowAll.SetShowAsAction(ShowAsAction.Always);
            btnShowAll.SetIcon(ControlUtils.GetAlertDrawable(View.Context, "icon_hide", 0, 96, 96, color));
         
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            base.OnOptionsItemSelected(item);
            if (item.ItemId == 0)
            {
                LoadData();
            }
            else if (item.ItemId == 1)
            {
                int color = Color.ParseColor("#ffffff");

                // The title and icon flip with the flag, and the reload afterwards passes the new
                // flag value to GetOrderList.
                if (showAllList == true)
                {
                    showAllList = false;
                    btnShowAll.SetTitle("Бүх захиалга");
                    btnShowAll.SetIcon(ControlUtils.GetAlertDrawable(View.Context, "icon_hide", 0, 96, 96, color));
                }
                else
                {
                    showAllList = true;
                    btnShowAll.SetTitle("Миний захиалга");

                    btnShowAll.SetIcon(ControlUtils.GetAlertDrawable(View.Context, "icon_show", 0, 96, 96, color));
                }
                LoadData();
            }

            return false;
        }
        public override void InitControls()
        {
            base.InitControls();

            // Both views are looked up here, and the handlers attached below dereference both
            // fields.
            Activity.RunOnUiThread(() =>
            {
                gvOrder = View.FindViewById<GridView>(Resource.Id.gv_Order);
                btnAdd = View.FindViewById<FloatingActionButton>(Resource.Id.fab_Add);

            });
            gvOrder.ItemClick += (s, e) =>
            {
                // This guard stops a second tap from opening another dialog. Only the dialog's
                // DismissEvent clears it.
                if (ActionInProgress == true)
                    return;
                ActionInProgress = true;
                // ShowDialog reads the row position from this field rather than taking it as a
                // parameter.
                selectedOrderPosition = e.Position;
                ShowDialog();
            };
            btnAdd.Click += (a, b) =>
            {
                try
                {
                    ActivityUtils.StartActivity(typeof(TableChooseActivity), View.Context);
                } catch(Exception ex)
                {
                    UserInterfaceUtils.ShowError(View.Context, ex, "Алдаа");
                }
            };
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reloading on every resume brings back changes made in the sale, table, waiter or
            // print screens started from this fragment.
            LoadData();
        }

        protected async override void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this.View.Context);
                using (RestaurantPOSMobileBusinessLogic businessLogic = new RestaurantPOSMobileBusinessLogic())
                {
                    List<OrderHeader> list = await businessLogic.GetOrderList(showAllList);

                    // The adapter is replaced on the UI thread because the code after the await is
                    // not guaranteed to run there.
                    Activity.RunOnUiThread(() =>
                    {
                        gvOrder.Adapter = new OrderListAdapter<OrderHeader>(View.Context, list, () => Dismiss());
                    });
                }
                UserInterfaceUtils.CloseLoading();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this.View.Context, ex, "Алдаа");
            }
        }

        public void Dismiss()
        {
        }

        private void ShowDialog()
        {
            // -1 is the initial value and means no row has been tapped yet.
            if (selectedOrderPosition < 0)
                return;

            // This assumes LoadData has already set an OrderListAdapter on the grid.
            OrderHeader selectedRow = ((gvOrder.Adapter as OrderListAdapter<OrderHeader>).GetRow(selectedOrderPosition));
            Dialog dialogMenu = new Dialog(View.Context);
            List<ButtonListModel> optionEntity = new List<ButtonListModel>();



            dialogMenu.SetContentView(Resource.Layout.button_list);
            Button btnDel = (Button)dialogMenu.FindViewById(Resource.Id.btnDel);
            TextView lblTotal = (TextView)dialogMenu.FindViewById(Resource.Id.lblTotal);
            GridView gvMenu = (GridView)dialogMenu.FindViewById(Resource.Id.gvMenu);

            lblTotal.Text = selectedRow.TableName;
            // Each action is added only when its check passes for the row's waiter, and the order
            // of adds is the order shown. The Id strings must match the branches in the ItemClick
            // handler below.
            if (RestaurantPOSDroidUtils.AllowEditOrder(selectedRow.WaiterPkId))
                optionEntity.Add(new ButtonListModel() { Id = "btnChooseOrder", Name = "Захиалга сонгох", ImageName ="order" });
            if (RestaurantPOSDroidUtils.AllowDeleteSale(selectedRow.WaiterPkId))
                optionEntity.Add(new ButtonListModel() { Id = "btnDelete", Name = "Захиалга устгах", ImageName = "trash" });
            if (RestaurantPOSDroidUtils.AllowPayment(selectedRow.WaiterPkId))
                optionEntity.Add(new ButtonListModel() { Id = "btnPayment", Name = "Төлбөр төлөх" , ImageName = "payment" });
            if (RestaurantPOSDroidUtils.AllowChangeTable(selectedRow.WaiterPkId))
                optionEntity.Add(new ButtonListModel() { Id = "btnChangeTable", Name = "Ширээ солих", ImageName = "move" });
            if (RestaurantPOSDroidUtils.AllowChangeCashier(selectedRow.WaiterPkId))
                optionEntity.Add(new ButtonListModel() { Id = "btnChangeCashier", Name = "Зөөгч шилжүүлэх", ImageName = "job" });
            if (RestaurantPOSDroidUtils.AllowSplitGuest(selectedRow.WaiterPkId))
                optionEntity.Add(new ButtonListModel() { Id = "btnSplitGuest", Name = "Зочдоор салгах", ImageName = "rotation" });
            if (RestaurantPOSDroidUtils.AllowJoinOrder(selectedRow.WaiterPkId))
                optionEntity.Add(new ButtonListModel() { Id = "btnJoinOrder", Name = "Захиалга нэгтгэх", ImageName = "integration" });

            // Printing depends on a screen-level permission rather than on the row's waiter.
            if (ApplicationUtils.HasPermission("MainFragment", "Print"))
                optionEntity.Add(new ButtonListModel() { Id = "btnPrint", Name = "Хэвлэх", ImageName = "printer" });

            btnDel.Click += (a, b) =>
            {
                dialogMenu.Dismiss();
            };
            gvMenu.Adapter = new MenuListAdapter<ButtonListModel>(View.Context, optionEntity, () => Dismiss());
            gvMenu.ItemClick += async (s, e) =>
                          {
                              try
                              {
                                  // Positions index the filtered option list, so the action is
                                  // chosen by Id and not by position.
                                  ButtonListModel selectedMenu = ((gvMenu.Adapter as MenuListAdapter<ButtonListModel>).GetRow(e.Position));
                                  if (selectedMenu.Id == "btnDelete")
                                  {
                                      RestaurantPOSDroidUtils.DelOrder(selectedRow.DocumentPkId, View.Context as Activity, true);
                                      dialogMenu.Dismiss();
                                  }
                                  else if (selectedMenu.Id == "btnChooseOrder")
                                  {
                                      ActivityUtils.StartActivity(typeof(SaleActivity), View.Context, new Dictionary<string, object>() { { "PkId", selectedRow.DocumentPkId } });
                                      dialogMenu.Dismiss();
                                  }
                                  else if (selectedMenu.Id == "btnPrint")
                                  {
                                      ActivityUtils.StartActivity(typeof(PrintActivity), View.Context, new Dictionary<string, object>() { { "PkId", selectedRow.DocumentPkId } });
                                      dialogMenu.Dismiss();
                                  }
                                  else if (selectedMenu.Id == "btnChangeTable")
                                  {
                                      TableView tableView = new TableView();
                                      using (var businessLogic = new RestaurantPOSMobileBusinessLogic())
                                      {
                                          var tableOrders = await businessLogic.GetTableOrder();
                                          // The result of GetAll is a list, and only its first
                                          // match is used.
                                          var tables = await businessLogic.GetAll<TableView>("PkId = " + selectedRow.TablePkId.ToString(), "");
                                          tableView = tables.FirstOrDefault();
                                          // When the table already has orders, it is marked as
                                          // occupied and given the document ids of the first
                                          // matching entry before it is handed to
                                          // TableListActivity.
                                          if (tableOrders.Any(x => x.TablePkId == tableView.PkId))
                                          {

                                              tableView.HasDocument = true;
                                              tableView.DocumentPkIds = tableOrders.Where(x => x.TablePkId == tableView.PkId).FirstOrDefault().DocumentPkIds;
                                          }
                                      }
                                      // This starts after the business logic has been disposed and
                                      // passes the table object under the "SelectedTable" key.
                                      ActivityUtils.StartActivity(typeof(TableListActivity), View.Context, new Dictionary<string, object>() { { "SelectedTable", tableView } });

                                      dialogMenu.Dismiss();
                                  }
                                  else if (selectedMenu.Id == "btnChangeCashier")
                                  {
                                         ActivityUtils.StartActivity(typeof(WaiterListActivity), View.Context as Activity, new Dictionary<string, object>() { { "DocumentPkId", selectedRow.DocumentPkId } });
                                      dialogMenu.Dismiss();
                                  }
                              }
                              catch (Exception ex)
                              {
                                  UserInterfaceUtils.ShowError(this.View.Context, ex, "Алдаа");
                              }
                          };


            // Full width with wrapped height. The transparent background lets the layout's own
            // background show.
            dialogMenu.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            dialogMenu.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
            // Every way of closing the dialog (the close button, a handled action, back) clears
            // the grid selection and releases the ActionInProgress guard.
            dialogMenu.DismissEvent += (a, b) =>
            {
                gvOrder.ClearChoices();
                (gvOrder.Adapter as OrderListAdapter<OrderHeader>).NotifyDataSetChanged();
                ActionInProgress = false;
            };

            var wmlp = dialogMenu.Window.Attributes;
            wmlp.WindowAnimations = Resource.Style.dialog_animation_fade;
            wmlp.Gravity = GravityFlags.Bottom;
            // The bitwise AND keeps only the DimBehind bit. It clears every other window flag, and
            // dimming stays on only if it was already set.
            wmlp.Flags &= WindowManagerFlags.DimBehind;

            dialogMenu.Show();
        }
    }
}
