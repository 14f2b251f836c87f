/*
 * Android settings screen where the user picks a store, a POS and a sale bill design, toggles
 * seller and customer selection, chooses a printer model, print count and row count, picks a
 * Bluetooth printer, and downloads bill designs or POS reference data. InitControls binds the
 * views and attaches their handlers, and OnLoadActivity then calls LoadData, which reads the
 * default shared preferences back into the controls. Each handler writes its value through one of
 * the SavePreferences overloads, and most also copy it into a static field on Tools or
 * GeneralConfiguration so the rest of the app sees it without rereading preferences. The three
 * CodeEdit Tag strings double as preference keys, so they must stay equal to the keys LoadData
 * reads. The button actions share the inherited ActionInProgress flag so that taps are ignored
 * while one action runs.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using System;

namespace SolmeVik.RetailMobile
{
    /// <summary>
    /// Баримтын тохиргоо дэлгэцийн удирдлагын класс.
    /// </summary>
    [Activity(Label = "Тохиргоо", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public partial class ConfigurationActivity : BaseAppCompatActivity
    {
        #region UI контролуудын тодорхойлолт

        /// <summary>
        /// Store picker. When it is cleared, the POS picker is also cleared, loses its Criteria and
        /// is disabled.
        /// </summary>
        CodeEdit cdeStore;
        /// <summary>
        /// POS picker. ClearControls and CdeStore_Cleared disable it, and CdePOS_Filled enables it
        /// again.
        /// </summary>
        CodeEdit cdePOS;
        /// <summary>
        /// Sale bill design picker. Its saved id reaches Tools.SaleBillDesignPkId only when the
        /// activity is destroyed, through RefreshBillDesign.
        /// </summary>
        CodeEdit cdeSaleBillDesign;
        CheckBox chkIsUseSeller;
        CheckBox chkIsUseCustomer;
        /// <summary>
        /// The three spinners get their adapters in LoadData from Tools lists. Their handlers index
        /// the same lists by position, so the adapter contents and the lookups must keep the same
        /// order.
        /// </summary>
        SmartSpinner spPrinterModel;
        SmartSpinner spPrintCount;
        SmartSpinner spNextRowCount;
        /// <summary>
        /// Shows the printer address saved by BluetoothDeviceChoosed.
        /// </summary>
        SmartTextView txtPrinter;
        /// <summary>
        /// The two date views show stored strings that the download handlers write in yyyy-MM-dd
        /// HH:mm:ss form.
        /// </summary>
        SmartTextView txtLastGetPosInfoDate;
        SmartTextView txtLastGetBillDesignDate;

        #endregion

        #region Constructor function

        /// <summary>
        /// Параметр болон анхны утга олгох.
        /// </summary>
        public ConfigurationActivity()
        {
            // These are assigned in the constructor, so they already hold their values when any
            // lifecycle method runs, including those in the base class.
            LayoutName = "configuration";
            ActivityId = "ConfigurationActivity";
        }

        #endregion

        #region Create & Destroy Event

        /// <summary>
        /// Дэлгэц дээр харагдаж байгаа контролуудын тодорхойлолт.
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();

            // "{0}" is a composite format with one placeholder. cdeSaleBillDesign gets no
            // DisplayFormat here.
            cdeStore = FindViewById<CodeEdit>(Resource.Id.cdeStore);
            cdeStore.SolmeVik.CodeEditId = "MobileStore";
            cdeStore.SolmeVik.DisplayFormat = "{0}";
            cdePOS = FindViewById<CodeEdit>(Resource.Id.cdePOS);
            cdePOS.SolmeVik.CodeEditId = "MobilePOS";
            cdePOS.SolmeVik.DisplayFormat = "{0}";
            cdeSaleBillDesign = FindViewById<CodeEdit>(Resource.Id.cdeSaleBillDesign);
            cdeSaleBillDesign.SolmeVik.CodeEditId = "MobileBillDesign";
            chkIsUseCustomer = FindViewById<CheckBox>(Resource.Id.chkIsUseCustomer);
            chkIsUseSeller = FindViewById<CheckBox>(Resource.Id.chkIsUseSeller);
            spPrinterModel = FindViewById<SmartSpinner>(Resource.Id.spPrinterModel);
            spPrintCount = FindViewById<SmartSpinner>(Resource.Id.spPrintCount);
            spNextRowCount = FindViewById<SmartSpinner>(Resource.Id.spNextRowCount);
            txtLastGetPosInfoDate = FindViewById<SmartTextView>(Resource.Id.txtLastGetPosInfoDate);
            txtLastGetBillDesignDate = FindViewById<SmartTextView>(Resource.Id.txtLastGetBillDesignDate);
            txtPrinter = FindViewById<SmartTextView>(Resource.Id.txtPrinter);
            SmartImageButton btnRefreshPrinter = FindViewById<SmartImageButton>(Resource.Id.btnRefreshPrinter);
            SmartButton btnDownloadBillDesign = FindViewById<SmartButton>(Resource.Id.btnDownloadBillDesign);
            SmartButton btnTestPrint = FindViewById<SmartButton>(Resource.Id.btnTestPrint);
            SmartButton btnGetPOSInfo = FindViewById<SmartButton>(Resource.Id.btnGetPOSInfo);

            // Each Tag is reused by the Filled and Cleared handlers as the preference key (Tag +
            // ""), and LoadData reads the same three keys. If a tag is renamed without changing
            // LoadData, saved values stop loading.
            cdeStore.Tag = "StorePkId";
            cdePOS.Tag = "POSPkId";
            cdeSaleBillDesign.Tag = "SaleBillDesignPkId";

            // Keeps the soft keyboard hidden when the screen opens.
            Window.SetSoftInputMode(global::Android.Views.SoftInput.StateHidden);

            // Spinner selection handlers can also run when LoadData calls SetSelection, so loading
            // can write the same values back to preferences and Tools.
            spPrinterModel.ItemSelected += SpPrinterModel_ItemSelected;
            spPrintCount.ItemSelected += SpPrintCount_ItemSelected;
            spNextRowCount.ItemSelected += SpNextRowCount_ItemSelected;

            cdeStore.Filled += CdeStore_Filled;
            cdeStore.Cleared += CdeStore_Cleared;
            cdePOS.Filled += CdePOS_Filled;
            cdePOS.Cleared += CdePOS_Cleared;
            cdeSaleBillDesign.Filled += CdeSaleBillDesign_Filled;
            cdeSaleBillDesign.Cleared += CdeSaleBillDesign_Cleared;
            // CheckedChange also fires when LoadData sets Checked from preferences and the value
            // changes, which saves the same value again and updates Tools.
            chkIsUseCustomer.CheckedChange += ChkIsUseCustomer_CheckChange;
            chkIsUseSeller.CheckedChange += ChkIsUseSeller_CheckChange;
            btnRefreshPrinter.Click += BtnRefreshPrinter_Click;
            btnDownloadBillDesign.Click += BtnDownloadBillDesign_Click;
            btnTestPrint.Click += BtnTestPrint_Click;
            btnGetPOSInfo.Click += BtnGetPOSInfo_Click;
        }

        /// <summary>
        /// Дэлгэц дээрх контролыг цэвэрлэх.
        /// </summary>
        public override void ClearControls()
        {
            // The base clearing runs first, then the three pickers are emptied. The POS picker
            // stays disabled until a POS is filled.
            base.ClearControls();

            cdeStore.Clear();
            cdePOS.Clear();
            cdeSaleBillDesign.Clear();
            cdePOS.Enabled = false;
        }

        /// <summary>
        /// Хадгалсан тохиргоог уншиж дэлгэц дээр харуулах.
        /// </summary>
        protected override void LoadData()
        {
            // The finally block closes the loading indicator even when reading preferences or
            // filling a picker throws. Errors are shown to the user instead of being rethrown.
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // Борлуулагч, харилцагч сонгох тохиргоог унших.
                ISharedPreferences sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(this);
                // Missing keys read as false, so both options start unchecked on a fresh install.
                chkIsUseSeller.Checked = sharedPreferences.GetBoolean("UseSeller", false);
                chkIsUseCustomer.Checked = sharedPreferences.GetBoolean("UseCustomer", false);

                // Store.
                long storePkId = sharedPreferences.GetLong("StorePkId", 0);
                // A store id that was never saved reads as 0 and is passed to FillByPkId
                // unchanged. The same holds for POS and bill design below.
                cdeStore.FillByPkId(storePkId);

                // POS.
                long posPkId = sharedPreferences.GetLong("POSPkId", 0);
                cdePOS.FillByPkId(posPkId);

                // SaleBillDesign.
                long saleBillDesignPkId = sharedPreferences.GetLong("SaleBillDesignPkId", 0);
                cdeSaleBillDesign.FillByPkId(saleBillDesignPkId);

                // PrinterModel сонголтыг spinner-т ачаллах.
                ArrayAdapter<string> printerModelAdapter = new ArrayAdapter<string>(this, global::Android.Resource.Layout.SimpleSpinnerDropDownItem, Tools.GetPrinterModel());
                spPrinterModel.Adapter = printerModelAdapter;
                // A missing key reads as an empty string. ArrayAdapter.GetPosition returns -1 for
                // a value that is not in the list.
                string printerModel = sharedPreferences.GetString("PrinterModel", string.Empty);
                if (printerModel != null)
                    spPrinterModel.SetSelection(printerModelAdapter.GetPosition(printerModel));

                // PrintCount сонголтыг spinner-т ачаллах.
                ArrayAdapter<int> printCountAdapter = new ArrayAdapter<int>(this, global::Android.Resource.Layout.SimpleSpinnerDropDownItem, Tools.GetPrintCount());
                spPrintCount.Adapter = printCountAdapter;
                // A missing key defaults to 1. A stored value of zero or below skips SetSelection,
                // so the spinner keeps whatever item the new adapter starts on.
                int printCount = sharedPreferences.GetInt("PrintCount", 1);
                if (printCount > 0)
                    spPrintCount.SetSelection(printCountAdapter.GetPosition(printCount));

                // NextRowCount сонголтыг spinner-т ачаллах.
                ArrayAdapter<int> nextRowCountAdapter = new ArrayAdapter<int>(this, global::Android.Resource.Layout.SimpleSpinnerDropDownItem, Tools.GetNextRowCount());
                spNextRowCount.Adapter = nextRowCountAdapter;
                // Same defaulting as PrintCount: 1 when missing, and no selection for values of
                // zero or below.
                int nextRowCount = sharedPreferences.GetInt("NextRowCount", 1);
                if (nextRowCount > 0)
                    spNextRowCount.SetSelection(nextRowCountAdapter.GetPosition(nextRowCount));

                // Хэвлэгч төхөөрөмж.
                txtPrinter.Text = sharedPreferences.GetString("Printer", string.Empty);

                // Сүүлд татсан датанууд.
                txtLastGetPosInfoDate.Text = sharedPreferences.GetString("LastGetPOSInfoDate", string.Empty);
                txtLastGetBillDesignDate.Text = sharedPreferences.GetString("LastGetBillDesignDate", string.Empty);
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

        /// <summary>
        /// Дэлгэц хаагдах үед хийгдэх үйлдлүүд.
        /// </summary>
        protected override void OnDestroy()
        {
            try
            {
                // Copies the saved bill design id into Tools before base.OnDestroy runs, so a
                // design chosen on this screen takes effect in the rest of the app only after the
                // screen closes.
                RefreshBillDesign();

                base.OnDestroy();
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Дэлгэц нээгдэх үед ажиллах event.
        /// </summary>
        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();

            // LoadData runs after the base handler, once InitControls has bound the controls it
            // fills.
            LoadData();
        }

        #endregion

        #region Can code

        private void RefreshBillDesign()
        {
            // Reads the id from preferences rather than from cdeSaleBillDesign, so it uses
            // whatever the Filled or Cleared handler last committed. A design that was never saved
            // reads as 0.
            ISharedPreferences sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(this);
            Tools.SaleBillDesignPkId = sharedPreferences.GetLong("SaleBillDesignPkId", 0);
        }

        #endregion

        #region Event function

        /// <summary>
        /// Борлуулагч сонгох тохиргоо өөрчлөгдөх үед ажиллах event.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void ChkIsUseSeller_CheckChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // The value is saved first and then copied into Tools. If saving throws, Tools
                // keeps its old value and the error is shown.
                SavePreferences("UseSeller", chkIsUseSeller.Checked);
                Tools.UseSeller = chkIsUseSeller.Checked;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Хэрэглэгчийн сонгох тохиргоо өөрчлөгдөх үед ажиллах event.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void ChkIsUseCustomer_CheckChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                SavePreferences("UseCustomer", chkIsUseCustomer.Checked);
                Tools.UseCustomer = chkIsUseCustomer.Checked;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Агуулахын хайлтын цонх хоосорсон тохиолдолд ажиллана.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void CdeStore_Cleared(object sender, EventArgs e)
        {
            try
            {
                // This handler is attached only to cdeStore, so sender is that picker. Its Tag
                // supplies the key "StorePkId", and PkId is saved as a long.
                CodeEdit cdePage = sender as CodeEdit;
                SavePreferences(cdePage.Tag + "", cdePage.PkId);

                // Clearing the store also resets the POS picker: its Criteria are dropped, its
                // value is cleared and it is disabled, so no filter or selection carries over from
                // the cleared store.
                cdePOS.SolmeVik.Criteria = null;
                cdePOS.Clear();
                cdePOS.Enabled = false;


            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Нэг төхөөрөмжийн хайлтын цонх хоосорсон тохиолдолд ажиллана.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void CdePOS_Cleared(object sender, EventArgs e)
        {
            try
            {
                CodeEdit cdePage = sender as CodeEdit;
                SavePreferences(cdePage.Tag + "", cdePage.PkId);
                // Copies the cleared POS id into GeneralConfiguration.POSPkId as well as
                // preferences, so the rest of the app stops using the previous POS.
                GeneralConfiguration.POSPkId = cdePage.PkId;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Нэг төхөөрөмжийн хайлтаас сонгосон үед ажиллана.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void CdePOS_Filled(object sender, EventArgs e)
        {
            try
            {
                // Reads cdePOS directly instead of sender. The key is still its Tag "POSPkId".
                SavePreferences(cdePOS.Tag + "", cdePOS.PkId);
                GeneralConfiguration.POSPkId = cdePOS.PkId;
                // Re-enables the picker after a POS is chosen, undoing the disable from
                // ClearControls or a cleared store.
                cdePOS.Enabled = true;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Борлуулалтын баримтын хэвлэх загвар хоосорсон тохиолдолд ажиллана.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void CdeSaleBillDesign_Cleared(object sender, EventArgs e)
        {
            try
            {
                CodeEdit cdePage = sender as CodeEdit;
                // Only the preference is written here. Tools is updated later, in
                // RefreshBillDesign on destroy.
                SavePreferences(cdePage.Tag + "", cdePage.PkId);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Борлуулалтын баримтын хэвлэх загварын хайлтаас сонгосон үед ажиллана.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void CdeSaleBillDesign_Filled(object sender, EventArgs e)
        {
            try
            {
                CodeEdit cdePage = sender as CodeEdit;
                // Saves the chosen design id under "SaleBillDesignPkId". Tools.SaleBillDesignPkId
                // stays unchanged until the activity is destroyed.
                SavePreferences(cdePage.Tag + "", cdePage.PkId);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Хэвлэх төхөөрөмжийн загвар сонгох өөрчлөгдйөөр ажиллана.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void SpPrinterModel_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // e.Position indexes a freshly fetched GetPrinterModel() list, which must match
                // the list LoadData gave the adapter. For example, position 2 selects the third
                // model in both lists.
                string printerModel = Tools.GetPrinterModel()[e.Position];
                if (printerModel != null)
                {
                    SavePreferences("PrinterModel", printerModel);
                    Tools.PrinterModel = printerModel;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Хэвлэх төхөөрөмжөөс хэвлэх хуудасны тоог сонгох өөрчлөгдйөөр ажиллана.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void SpPrintCount_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // Counts of zero or below are not saved, so the stored PrintCount and
                // Tools.PrintCount keep their previous values.
                int printCount = Tools.GetPrintCount()[e.Position];
                if (printCount > 0)
                {
                    SavePreferences("PrintCount", printCount);
                    Tools.PrintCount = printCount;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Цаасны урт сонгох өөрчлөгдйөөр ажиллана.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void SpNextRowCount_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                // The same lookup by position as the other spinners. Only positive row counts are
                // saved and copied into Tools.NextRowCount.
                int nextRowCount = Tools.GetNextRowCount()[e.Position];
                if (nextRowCount > 0)
                {
                    SavePreferences("NextRowCount", nextRowCount);
                    Tools.NextRowCount = nextRowCount;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Хэвлэх төхөөрөмжийг сонгох event.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void BtnRefreshPrinter_Click(object sender, EventArgs e)
        {
            // Ignores the tap while another guarded action is running.
            if (ActionInProgress)
                return;

            try
            {
                ActionInProgress = true;

                UserInterfaceUtils.ShowLoading(this);

                // The static callback is set before the list activity starts, so
                // PrinterListActivity can call BluetoothDeviceChoosed on this instance when a
                // device is picked.
                PrinterListActivity.BluetoothDeviceChoosed = BluetoothDeviceChoosed;

                ActivityUtils.StartActivity(typeof(PrinterListActivity), this, null);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                // The flag and loading indicator are reset as soon as StartActivity returns, not
                // when a device is chosen.
                ActionInProgress = false;
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Хэвлэх төхөөрөмж сонгох event.
        /// </summary>
        /// <param name="address">Сонгосон төхөөрөмжийн хаяг.</param>
        private void BluetoothDeviceChoosed(string address)
        {
            try
            {
                // The address is shown, saved under "Printer" and copied into Tools.Printer in
                // that order. LoadData reads the same key back into txtPrinter.
                txtPrinter.Text = address;
                SavePreferences("Printer", address);
                Tools.Printer = address;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }

        /// <summary>
        /// Борлуулалтын баримтын загвар татаж авах.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private async void BtnDownloadBillDesign_Click(object sender, EventArgs e)
        {
            if (ActionInProgress)
                return;

            try
            {
                // Because the handler is async void, the flag stays true across the await, so taps
                // on any guarded button are ignored until the download finishes. The finally block
                // runs only after the awaited call completes or throws.
                ActionInProgress = true;

                UserInterfaceUtils.ShowLoading(this);

                // The using block disposes the business logic object after the awaited download
                // and the steps that follow it.
                using (RetailMobileBusinessLogic businessLogic = new RetailMobileBusinessLogic())
                {
                    // Борлуулалтын баримтын загвар татаж авах.
                    var portableBillDesigns = await businessLogic.GetAll<PortableBillDesign>("", "");

                    // Татгаж авсан загварыг session-д тохируулах.
                    LocalDatabase.PortableBillDesigns = portableBillDesigns;

                    // The timestamp is taken only after GetAll succeeds and its result is stored.
                    // On failure the previous date stays in preferences and on screen. The format
                    // uses local time with a 24-hour clock.
                    string lastGetBillDesignDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                    SavePreferences("LastGetBillDesignDate", lastGetBillDesignDate);

                    Tools.LastGetBillDesignDate = lastGetBillDesignDate;
                    txtLastGetBillDesignDate.Text = lastGetBillDesignDate;

                    UserInterfaceUtils.ShowNotificationInfo(this, "Загвар татаж дууслаа.", "Амжилттай.");
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                ActionInProgress = false;
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Хэвлэх төхөөрөмж шалгах үед хэвлэх event.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void BtnTestPrint_Click(object sender, EventArgs e)
        {
            if (ActionInProgress)
                return;

            try
            {
                ActionInProgress = true;

                UserInterfaceUtils.ShowLoading(this);

                PrinterUtils.TestPrint(this);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                ActionInProgress = false;
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Лавлагаа мэдээлэл татаж авах event.
        /// </summary>
        /// <param name="sender">Event болон function-г дуудсан объект.</param>
        /// <param name="e">Event-д дамждаг метадата.</param>
        private void BtnGetPOSInfo_Click(object sender, EventArgs e)
        {
            if (ActionInProgress)
                return;

            try
            {
                ActionInProgress = true;

                UserInterfaceUtils.ShowLoading(this);

                // Returning here still runs the finally block, so the flag is reset and the
                // loading indicator closes when the configuration check fails.
                if (!RetailMobileUtils.CheckConfiguration(this))
                    return;

                // The date below is recorded only when GetPOSInfo returns without throwing.
                RetailMobileUtils.GetPOSInfo(true);

                string lastGetPOSInfoDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                SavePreferences("LastGetPOSInfoDate", lastGetPOSInfoDate);
                Tools.LastGetPOSInfoDate = lastGetPOSInfoDate;
                txtLastGetPosInfoDate.Text = lastGetPOSInfoDate;

                UserInterfaceUtils.ShowNotificationInfo(this, "Лавлах татаж дууслаа.", "Амжилттай.");
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
            finally
            {
                ActionInProgress = false;
                UserInterfaceUtils.CloseLoading();
            }
        }

        /// <summary>
        /// Тохиргоо хадгилах үйлдэл.
        /// </summary>
        /// <param name="key">Хадгилагдах түлхүүр тохиргооны нэр.</param>
        /// <param name="value">Утга.</param>
        public void SavePreferences(string key, string value)
        {
            // Every overload opens the default shared preferences, which is the store LoadData
            // reads, and commits the single key with Commit, which writes synchronously on the
            // calling thread. Its boolean result is not checked.
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            global::Android.Content.ISharedPreferencesEditor editor = preferences.Edit();
            editor.PutString(key, value);
            editor.Commit();
        }

        /// <summary>
        /// Тохиргоо хадгилах үйлдэл.
        /// </summary>
        /// <param name="key">Хадгилагдах түлхүүр тохиргооны нэр.</param>
        /// <param name="value">Утга.</param>
        public void SavePreferences(string key, bool value)
        {
            // Booleans are used for UseSeller and UseCustomer and are read back with GetBoolean.
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            global::Android.Content.ISharedPreferencesEditor editor = preferences.Edit();
            editor.PutBoolean(key, value);
            editor.Commit();
        }

        /// <summary>
        /// Тохиргоо хадгилах үйлдэл.
        /// </summary>
        /// <param name="key">Хадгилагдах түлхүүр тохиргооны нэр.</param>
        /// <param name="value">Утга.</param>
        public void SavePreferences(string key, int value)
        {
            // Chosen for PrintCount and NextRowCount because they are int. Android getters throw
            // ClassCastException if a key's stored type differs from the one requested, so these
            // must stay paired with GetInt.
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            global::Android.Content.ISharedPreferencesEditor editor = preferences.Edit();
            editor.PutInt(key, value);
            editor.Commit();
        }

        /// <summary>
        /// Тохиргоо хадгилах үйлдэл.
        /// </summary>
        /// <param name="key">Хадгилагдах түлхүүр тохиргооны нэр.</param>
        /// <param name="value">Утга.</param>
        public void SavePreferences(string key, long value)
        {
            // Picker PkId values are long, so they land here and match the GetLong calls in
            // LoadData and RefreshBillDesign.
            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            global::Android.Content.ISharedPreferencesEditor editor = preferences.Edit();
            editor.PutLong(key, value);
            editor.Commit();
        }

        #endregion
    }
}
