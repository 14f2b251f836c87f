/*
 * Moves an existing order to another table. The source table arrives as the "SelectedTable" intent
 * extra. LoadData fetches all tables and the current table orders, marks which tables hold
 * documents, and shows the tables of the hall at selectedHallPosition. Tapping a hall redraws the
 * table grid for that hall. Tapping a table runs a series of checks and asks for confirmation,
 * then calls CheckOrder and ChangeTable for the first document of the source table. The refresh
 * toolbar item and OnResume both reload the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.RestaurantPOSMobile.Adapters;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;
using SolmeVik.RestaurantPOSMobile.Entity;
using SolmeVik.RestaurantPOSMobile.Entity.BusinessModel;

namespace SolmeVik.RestaurantPOSMobile.View
{
    [Activity(Label = "Ширээ шилжүүлэх", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class TableListActivity : BaseAppCompatActivity
    {
        private GridView GridView;
        private GridView GridViewHall;
        /// <summary>
        /// Holds every table from the last load across all halls; DrawTable filters it per hall, so
        /// switching halls needs no new request.
        /// </summary>
        private List<TableView> tableList;
        private IMenuItem btnRefresh;
        /// <summary>
        /// Index into the hall grid's adapter. It starts at 0, so the first hall is shown until
        /// another is tapped, and LoadData redraws this hall after each reload.
        /// </summary>
        private int selectedHallPosition;
        /// <summary>
        /// The table the order is moved from; while it is null, taps on the table grid do nothing.
        /// </summary>
        private TableView selectedTable;

        public TableListActivity()
        {
            ActivityId = "TableChoose";
            LayoutName = "table_choose";

        }

        protected override void InitToolBar(IMenu menu)
        {
            // Item id 0 is the value OnOptionsItemSelected checks to trigger a reload.
            btnRefresh = menu.Add(0, 0, 0, "Сэргээх");
            btnRefresh.SetShowAsAction(ShowAsAction.Always);

            int colorInt = Color.ParseColor("#ffffff");
            btnRefresh.SetIcon(ControlUtils.GetAlertDrawable(this, "ic_refresh", 0, 96, 96, colorInt));
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);

            if (item.ItemId == 0)
            {
                this.LoadData();
                return false;
            }

            return false;
        }

        public override void InitControls()
        {
            try
            {
                if (GeneralConfiguration.ConfigModel == null)
                    Finish();

                base.InitControls();

                // Without halls there is nothing to group tables by, so the grids are left without
                // adapters or handlers.
                if (GeneralConfiguration.ConfigModel.Halls == null) return;
                if (!GeneralConfiguration.ConfigModel.Halls.Any()) return;

                GridViewHall = FindViewById<GridView>(Resource.Id.grvTableHall);
                GridView = FindViewById<GridView>(Resource.Id.grvTable);

                // Hall tiles come straight from configuration, not from the server load.
                GridViewHall.Adapter = new TableChooseListAdapter<Hall>(this, GeneralConfiguration.ConfigModel.Halls, Dismiss);

                GridViewHall.ItemClick += delegate (object? sender, AdapterView.ItemClickEventArgs e)
                {
                    selectedHallPosition = e.Position;
                    var hall = (GridViewHall.Adapter as TableChooseListAdapter<Hall>).GetRow(e.Position);
                    DrawTable(hall.PkId);
                };

                GridView.ItemClick += delegate (object? sender, AdapterView.ItemClickEventArgs e)
                {
                    try
                    {
                        // The finally block below still runs on this return, clearing the grid's
                        // choices and closing the loading indicator.
                        if (selectedTable == null) return;

                        var table = (GridView.Adapter as TableListAdapter<TableView>).GetRow(e.Position);
                        UserInterfaceUtils.ShowLoading(this);
                        // The checks run in this order: the target is the source table itself, the
                        // target already holds a document, or the target's ActiveStatus equals
                        // EntityStatus.YES. Each refusal shows a warning and returns; only a
                        // target that passes all three reaches the confirmation.
                        if (table.PkId==selectedTable.PkId)
                        {
                            UserInterfaceUtils.ShowWarning(this, "Захиалга нь тухайн ширээн дээр байгаа тул шилжүүлэлх боломжгүй.", "Анхааруулга");
                            return;
                        }

                        if (table.HasDocument)
                        {
                            UserInterfaceUtils.ShowWarning(this, "Захиалгатай ширээ тул шилжүүлэлх боломжгүй.", "Анхааруулга");
                            return;
                        }

                        if (table.ActiveStatus==EntityStatus.YES)
                        {
                            UserInterfaceUtils.ShowWarning(this, "Түгжигдсэн ширээ тул шилжүүлэлх боломжгүй.", "Анхааруулга");
                            return;
                        }

                        // ShowQuestion only displays the dialog. The finally block runs right
                        // after it, so choices are cleared and loading is closed before the user
                        // answers; the async lambda runs later, on confirmation.
                        UserInterfaceUtils.ShowQuestion(this, string.Format("{0} рүү шилжүүлэхэд итгэлтэй байна уу?", table.Name), "Асуулт", async () =>
                        {
                            try
                            {
                            using (RestaurantPOSMobileBusinessLogic businessLogic = new RestaurantPOSMobileBusinessLogic())
                            {
                                // Only the first document of the source table is checked and
                                // moved. CheckOrder returns text: null or empty lets the move
                                // proceed, and anything else is shown as the warning.
                                var result = await businessLogic.CheckOrder(selectedTable.DocumentPkIds[0]);
                                if (string.IsNullOrEmpty(result))
                                {
                                    var isSuccess = await businessLogic.ChangeTable(selectedTable.DocumentPkIds[0], table);

                                    if (isSuccess)
                                    {
                                        UserInterfaceUtils.ShowNotificationInfo(this, "Ширээ амжилттай солигдлоо", "Амжилттай.");
                                        // On success the screen closes and returns to the activity
                                        // that started it.
                                        this.Finish();
                                    }
                                    else
                                        UserInterfaceUtils.ShowWarning(this, "Ширээ шилжүүлэхэд алдаа гарлаа", "Анхааруулга");
                                }
                                else
                                {
                                    UserInterfaceUtils.ShowWarning(this, result, "Анхааруулга");
                                }

                            }
                            }
                            catch (Exception ex)
                            {
                                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                            }
                        });
                    }
                    catch { }
                    finally
                    {
                        GridView.ClearChoices();
                        (GridView.Adapter as TableListAdapter<TableView>).NotifyDataSetChanged();
                        UserInterfaceUtils.CloseLoading();
                    }
                };

                // Since LoadData is async void, the hall selection below is applied before the
                // tables arrive.
                this.LoadData();

                GridViewHall.SetItemChecked(0, true);
                GridViewHall.SetSelection(0);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();

            this.selectedTable = this.Intent.GetObject<TableView>("SelectedTable");
        }

        protected override void OnResume()
        {
            base.OnResume();
            this.LoadData();
        }

        private void DrawTable(long hallPkId)
        {
            // Example: with tables in halls 1 and 2 and hallPkId 2, only hall 2's tables reach the
            // adapter; a hall with no tables gives an empty grid.
            GridView.Adapter = new TableListAdapter<TableView>(this, tableList.Where(a => a.HallPkId == hallPkId).ToList(), Dismiss);
        }

        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);
                List<OrderTable> tableOrders;

                using (RestaurantPOSMobileBusinessLogic businessLogic = new RestaurantPOSMobileBusinessLogic())
                {
                    tableOrders = await businessLogic.GetTableOrder();

                    tableList = await businessLogic.GetAll<TableView>("", "");
                    // Resets every flag first, so no table keeps HasDocument from earlier data;
                    // each table with any order row is then marked again.
                    tableList.ForEach(a => a.HasDocument = false);
                    tableList.ForEach(a =>
                    {
                        if (tableOrders.Any(x => x.TablePkId == a.PkId))
                        {
                            a.HasDocument = true;
                            // If several order rows share a table, only the first row's
                            // DocumentPkIds are kept.
                            a.DocumentPkIds = tableOrders.Where(x => x.TablePkId == a.PkId).FirstOrDefault().DocumentPkIds;
                        }
                    });
                }

                // Redraws the hall at selectedHallPosition, so a refresh or resume keeps the user
                // on their current hall.
                DrawTable((GridViewHall.Adapter as TableChooseListAdapter<Hall>).GetRow(selectedHallPosition).PkId);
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

        public void Dismiss()
        {
        }
    }
}
