/*
 * Lists the Bluetooth devices paired with the phone so the user can pick a printer, and hands the
 * chosen device's address back through a static callback. InitControls builds the grid, and
 * OnLoadActivity fills it. The Refresh menu item also reloads it. A swipe button and a double tap
 * both lead to PrinterChoose, which invokes the callback and closes the screen. A caller has to
 * assign BluetoothDeviceChoosed before opening this activity, or choosing a device has no effect.
 */
using System;
using Android.App;
using Android.Content;
using Android.Bluetooth;
using Android.Runtime;
using Android.Views;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.POS;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using Syncfusion.SfDataGrid;

namespace SolmeVik.RetailMobile
{
    [Activity(Label = "Принтерийн жагсаалт", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrinterListActivity : BaseAppCompatActivity
    {
        SmartBarcodeEdit txtSearch;
        GridControl gridControl;

        /// <summary>
        /// Static, so it is shared by every instance and keeps the assigned delegate after the
        /// screen closes until something replaces it.
        /// </summary>
        public static Action<string> BluetoothDeviceChoosed;

        public PrinterListActivity() : base()
        {
            LayoutName = "codeedit_list";
            this.ActivityId = "PrinterListActivity";
        }

        public override void InitControls()
        {
            try
            {
                base.InitControls();

                txtSearch = FindViewById<SmartBarcodeEdit>(Resource.Id.txtSearch);
                // The shared layout's search box is hidden because the list comes only from the
                // paired devices, not from a search.
                txtSearch.Visibility = ViewStates.Gone;
                gridControl = FindViewById<GridControl>(Resource.Id.gridControl);

                GridUtils.AddColumn(gridControl, "Name", "Нэр", true, ColumnSizer.Auto);
                GridUtils.AddColumn(gridControl, "Address", "Хаяг", true, ColumnSizer.Auto);

                // The swipe button and the double-tap handler below both call PrinterChoose, so
                // both act on the grid's current selection.
                var btnChoose = gridControl.AddSwipeButton("btnChoose", "Сонгох", (Color.ParseColor("#DC595F")));
                btnChoose.Click += (a, e) =>
                {
                    PrinterChoose();
                };

                gridControl.GridDoubleTapped += (a, e) =>
                    {
                        PrinterChoose();
                    };
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            LoadData();
        }

        protected override void InitToolBar(IMenu menu)
        {
            base.InitToolBar(menu);
            // Item id 1 is the value OnOptionsItemSelected checks to trigger a reload.
            menu.Add(0, 1, 0, "Сэргээх");
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;

            item.SetChecked(true);

            if (id == 1) //Сэргээх
            {
                LoadData();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void LoadData()
        {
            try
            {
                // The grid is bound to the device objects themselves, which is why PrinterChoose
                // can cast the selected item back to BluetoothDevice.
                gridControl.ItemsSource = RetailMobileUtils.GetBluetoothPairedDevices(this);
                gridControl.Refresh();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        void PrinterChoose()
        {
            try
            {
                BluetoothDevice matchingStore = gridControl.SelectedItem as BluetoothDevice;
                // If no row is selected or no callback is assigned, it returns quietly and the
                // screen stays open.
                if (matchingStore == null || BluetoothDeviceChoosed == null) return;

                BluetoothDeviceChoosed(matchingStore.Address);
                // Finish runs only after the callback returns, so the caller gets the address
                // while this activity still exists.
                Finish();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

    }
}
