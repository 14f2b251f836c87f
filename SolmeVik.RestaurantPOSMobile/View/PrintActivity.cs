/*
 * Lists the printers for one document and prints to the one the user taps. The document key
 * arrives as the "PkId" intent extra. LoadData fetches the printer configs for that key, appends
 * an extra entry with Id "BillPrint", and binds the list to the grid. Tapping that extra entry
 * calls PrintOrder for the document, and tapping any other entry calls PrintToOther with the
 * tapped config. Failures are caught and shown as error dialogs.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;

using SolmeVik.Droid.Core;
using SolmeVik.Droid.Controls;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;
using SolmeVik.RestaurantPOSMobile.Adapters;
using SolmeVik.RestaurantPOSMobile.Entity;
using Android.Widget;

namespace SolmeVik.RestaurantPOSMobile.View
{
    [Activity(Label = "Хэвлэх", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class PrintActivity : BaseAppCompatActivity
    {
        private GridView GridView;

        /// <summary>
        /// Read from the "PkId" extra and used by both print paths when a row is tapped.
        /// </summary>
        public long DocumentPkId { get; set; }

        public PrintActivity()
        {
            ActivityId = "PrintActivity";
            LayoutName = "print";
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();

            this.DocumentPkId = this.Intent.GetObject<long>("PkId");            
        }

        public override void InitControls()
        {
            try
            {
                if (GeneralConfiguration.ConfigModel == null)
                    Finish();

                base.InitControls();

                GridView = FindViewById<GridView>(Resource.Id.grvTable);

                GridView.ItemClick += delegate (object? sender, AdapterView.ItemClickEventArgs e)
                {
                    try
                    {
                        // LoadData sets the adapter as a TableChooseListAdapter<PrinterConfig>, so
                        // the row at the tapped position is the config to print with.
                        var printerConfig = (GridView.Adapter as TableChooseListAdapter<PrinterConfig>).GetRow(e.Position);
                        // "BillPrint" is the Id of the entry LoadData appends, so a match here
                        // chooses the order print rather than a configured printer.
                        if (printerConfig.Id == "BillPrint")
                            PrintPaymentBill();
                        else
                            PrintPaymentBill(printerConfig);
                    }
                    catch (Exception ex)
                    {
                        UserInterfaceUtils.ShowError(this, ex, "Алдаа");
                    }

                };

                LoadData();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Because this is async void, the await returns control to InitControls, so the grid has
        /// no adapter until the printer list arrives.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                long pkId = this.Intent.GetObject<long>("PkId");


                using (RestaurantPOSMobileBusinessLogic businessLogic = new RestaurantPOSMobileBusinessLogic())
                {
                    var printerList = await businessLogic.GetPrinterConfig(pkId);
                    // Added after the fetched configs, so it is always the last tile in the grid.
                    printerList.Add(new PrinterConfig { Id = "BillPrint", Name = "Төлбөрийн мэдээлэл" });
                    GridView.Adapter = new TableChooseListAdapter<PrinterConfig>(this, printerList, Dismiss);
                }

                UserInterfaceUtils.CloseLoading();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Overload for configured printers: sends the document to the tapped printer config.
        /// </summary>
        private async void PrintPaymentBill(PrinterConfig printerConfig)
        {
            try
            {
                using (RestaurantPOSMobileBusinessLogic businessLogic = new RestaurantPOSMobileBusinessLogic())
                    await businessLogic.PrintToOther(DocumentPkId, printerConfig);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Overload with no config, used only for the appended "BillPrint" entry.
        /// </summary>
        private async void PrintPaymentBill()
        {
            try
            {
                using (RestaurantPOSMobileBusinessLogic businessLogic = new RestaurantPOSMobileBusinessLogic())
                    await businessLogic.PrintOrder(DocumentPkId);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        public void Dismiss()
        {
        }
    }
}
