/*
 * Helpers for the retail POS screens: loading the store's catalog and settings into ConfigModel,
 * reading a device identifier, checking and listing Bluetooth devices, converting print lines, and
 * checking that the store and POS ids are set. GetPOSInfo needs GeneralConfiguration.RetailPkId
 * and POSPkId, which LoginActivity fills. It downloads the data through RetailMobileBusinessLogic
 * into an XML file in the app's personal folder, then rebuilds ConfigModel from that file. The
 * Bluetooth adapter and JavaPrintUtils live in static fields that CreatePrinter fills and that
 * CheckBluetoothPrinter creates lazily on first use.
 */
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Provider;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.POS;
using SolmeVik.FENVOTRO.POS.Model;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.BusinessLogic.Common;
using SolmeVik.RetailMobile.Entity;
using Solmevik.Fenvotro.Java;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace SolmeVik.RetailMobile
{
    public class RetailMobileUtils
    {
        private static BluetoothAdapter bluetoothAdapter;
        private static JavaPrintUtils javaPrintUtils;
        /// <summary>
        /// Request code sent with the system enable-Bluetooth intent; the result comes back to the
        /// activity under this code.
        /// </summary>
        private const int REQUEST_ENABLE_BT = 2;
        public const string WARNING_MSG_PRINTER_NOT_CONNECTED = "Принтер холбогдоогүй байна !";

        /// <summary>
        /// Returns at once when either id is 0. With downloadInfo false, an existing infodata.xml
        /// is reused, so server data is fetched only when the file is missing or the caller passes
        /// true. Any exception inside the try is swallowed: ConfigModel lists assigned so far stay
        /// in place and the rest stay unchanged.
        /// </summary>
        public static async void GetPOSInfo(bool downloadInfo = false)
        {
            var storePkId = GeneralConfiguration.RetailPkId;
            var posPkId = GeneralConfiguration.POSPkId;

            if (storePkId == 0 || posPkId == 0)
            {
                return;
            }

            using (RetailMobileBusinessLogic retailMobileBusinessLogic = new RetailMobileBusinessLogic())
            {
                try
                {
                    Dictionary<string, DataTable> dataTables = new Dictionary<string, DataTable>();

                    Dictionary<int, Type> modelConfig = new Dictionary<int, Type>();
                    List<Type> types = new List<Type>();

                    // Keys are table indexes into the DataSet returned by the server call; each
                    // table is renamed to its type's name so it can be found again after the XML
                    // round trip.
                    modelConfig.Add(2, typeof(Company));
                    modelConfig.Add(7, typeof(ItemView));
                    modelConfig.Add(11, typeof(Retail));
                    modelConfig.Add(27, typeof(DiscountTemplate));
                    modelConfig.Add(28, typeof(DiscountTemplateLine));
                    modelConfig.Add(29, typeof(ItemDiscount));
                    modelConfig.Add(32, typeof(ItemPrice));
                    modelConfig.Add(35, typeof(ItemPriceChannel));
                    modelConfig.Add(41, typeof(POS));

                    DataSet infoDs = new DataSet();

                    foreach (var config in modelConfig)
                    {
                        types.Add(config.Value);
                    }

                    string matbftesfilesPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    string path = System.IO.Path.Combine(matbftesfilesPath, "infodata.xml");
                    if (downloadInfo || !File.Exists(path))
                    {
                        var dataSet = await retailMobileBusinessLogic.GetPOSInfo(storePkId, posPkId);
                        foreach (var config in modelConfig)
                        {
                            dataSet.Tables[config.Key].TableName = config.Value.Name;
                            dataTables.Add(config.Value.Name, dataSet.Tables[config.Key]);
                        }
                        // A DataTable can belong to only one DataSet, so the tables are removed
                        // from the downloaded set before being added to infoDs.
                        dataSet.Tables.Clear();
                        dataSet.Dispose();

                        foreach (var dt in dataTables)
                        {
                            infoDs.Tables.Add(dt.Value);
                        }

                        // GetXml writes the rows without a schema, so ReadXml below infers the
                        // tables from the elements; a table with no rows writes no elements and is
                        // absent after reading.
                        File.WriteAllText(path, infoDs.GetXml());
                    }

                    DataSet ds = new DataSet();
                    ds.ReadXml(path);

                    foreach (Type type in types)
                    {
                        // A missing table, such as one that had no rows, leaves the matching
                        // ConfigModel list as it was.
                        if (ds.Tables.Contains(type.Name))
                        {
                            if (type == typeof(Company))
                            {
                                ConfigModel.Companies = FENVOTRO.Utils.DataSetUtils.DataTableToList<Company>(ds.Tables[type.Name]);
                            }

                            if (type == typeof(ItemView))
                            {
                                ConfigModel.ItemViews = FENVOTRO.Utils.DataSetUtils.DataTableToList<ItemView>(ds.Tables[type.Name]);
                            }


                            if (type == typeof(Retail))
                            {
                                ConfigModel.Retails = FENVOTRO.Utils.DataSetUtils.DataTableToList<Retail>(ds.Tables[type.Name]);
                            }

                            if (type == typeof(DiscountTemplate))
                            {
                                ConfigModel.DiscountTemplates = FENVOTRO.Utils.DataSetUtils.DataTableToList<DiscountTemplate>(ds.Tables[type.Name]);
                            }

                            if (type == typeof(DiscountTemplateLine))
                            {
                                ConfigModel.DiscountTemplateLines = FENVOTRO.Utils.DataSetUtils.DataTableToList<DiscountTemplateLine>(ds.Tables[type.Name]);
                            }

                            if (type == typeof(DiscountTemplate))
                            {
                                ConfigModel.DiscountTemplates = FENVOTRO.Utils.DataSetUtils.DataTableToList<DiscountTemplate>(ds.Tables[type.Name]);
                            }

                            if (type == typeof(ItemDiscount))
                            {
                                ConfigModel.ItemDiscounts = FENVOTRO.Utils.DataSetUtils.DataTableToList<ItemDiscount>(ds.Tables[type.Name]);
                            }

                            if (type == typeof(ItemPriceChannel))
                            {
                                ConfigModel.ItemPriceChannels = FENVOTRO.Utils.DataSetUtils.DataTableToList<ItemPriceChannel>(ds.Tables[type.Name]);
                            }

                            if (type == typeof(ItemPrice))
                            {
                                ConfigModel.ItemPrices = FENVOTRO.Utils.DataSetUtils.DataTableToList<ItemPrice>(ds.Tables[type.Name]);
                            }

                            if (type == typeof(POS))
                            {
                                ConfigModel.POS = FENVOTRO.Utils.DataSetUtils.DataTableToList<POS>(ds.Tables[type.Name]);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Tries TelephonyManager.DeviceId first and treats any exception there as no value. A null
        /// or empty result falls back to the Android ID from Settings.Secure, and any other failure
        /// returns null.
        /// </summary>
        public static string GetImeiInfo(Context context)
        {
            try
            {
                string imei = null;
                Android.Telephony.TelephonyManager telephonyManager = (Android.Telephony.TelephonyManager)context.GetSystemService(Context.TelephonyService);

                if (null != telephonyManager)
                {
                    try
                    {
                        imei = telephonyManager.DeviceId;
                    }
                    catch
                    {
                        imei = null;
                    }
                }

                if (imei == null || imei.Length == 0)
                {
                    imei = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);
                }

                return imei;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds LocalDatabase.PrintEnterCount lines of a single space; a count of 0 or less gives
        /// an empty list.
        /// </summary>
        private static List<JavaPrintModel> GetEnterLines()
        {
            List<JavaPrintModel> lines = new List<JavaPrintModel>();

            for (int i = 0; i < LocalDatabase.PrintEnterCount; i++)
            {
                lines.Add(new JavaPrintModel()
                {
                    LineText = " "
                });
            }

            return lines;
        }

        /// <summary>
        /// BluetoothAdapter.DefaultAdapter is null on a device without Bluetooth;
        /// CheckBluetoothPrinter then fails on IsEnabled and returns false through its catch.
        /// </summary>
        public static void CreatePrinter()
        {
            bluetoothAdapter = BluetoothAdapter.DefaultAdapter;
            javaPrintUtils = new JavaPrintUtils();
        }

        /// <summary>
        /// Returns true only when an adapter exists and is enabled. If Bluetooth is off, it starts
        /// the system prompt to enable it and returns false, so the caller must try again after the
        /// user answers.
        /// </summary>
        public static bool CheckBluetoothPrinter(Android.App.Activity activity)
        {
            try
            {
                if (bluetoothAdapter == null)
                {
                    CreatePrinter();
                    // Blocks the calling thread for one second on first use, after the adapter is
                    // created.
                    System.Threading.Thread.Sleep(1000);
                }

                if (!bluetoothAdapter.IsEnabled)
                {
                    Intent enableBtIntent = new Intent(BluetoothAdapter.ActionRequestEnable);
                    activity.StartActivityForResult(enableBtIntent, REQUEST_ENABLE_BT);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the default adapter directly rather than the cached field, and returns an empty
        /// list when there is no adapter. When Bluetooth is off, it starts the enable prompt but
        /// still reads the bonded devices right away.
        /// </summary>
        public static List<BluetoothDevice> GetBluetoothPairedDevices(Android.App.Activity activity)
        {
            BluetoothAdapter mBtAdapter = BluetoothAdapter.DefaultAdapter;

            if (mBtAdapter == null)
            {
                return new List<BluetoothDevice>();
            }

            if (!mBtAdapter.IsEnabled)
            {
                Intent enableBtIntent = new Intent(BluetoothAdapter.ActionRequestEnable);
                activity.StartActivityForResult(enableBtIntent, REQUEST_ENABLE_BT);
            }

            var pairedDevices = mBtAdapter.BondedDevices.ToList();
            return pairedDevices;
        }

        /// <summary>
        /// Creates a new JavaPrintModel and fills it from the print line with
        /// ReflectionUtils.CopyPropertyValues.
        /// </summary>
        private static JavaPrintModel ConvertToJavaPrintModel(POSPrintLine pOSPrintLine)
        {
            JavaPrintModel javaPrintModel = new JavaPrintModel();
            ReflectionUtils.CopyPropertyValues(pOSPrintLine, javaPrintModel);

            return javaPrintModel;
        }

        /// <summary>
        /// Converts each line in order and appends three single-space lines, so five print lines
        /// become eight models.
        /// </summary>
        private static List<JavaPrintModel> ConvertToJavaPrintModel(List<POSPrintLine> pOSPrintLine)
        {
            List<JavaPrintModel> printLines = new List<JavaPrintModel>();

            pOSPrintLine.ForEach(x => printLines.Add(ConvertToJavaPrintModel(x)));

            printLines.Add(new JavaPrintModel() { LineText = " " });
            printLines.Add(new JavaPrintModel() { LineText = " " });
            printLines.Add(new JavaPrintModel() { LineText = " " });

            return printLines;
        }

        /// <summary>
        /// Uses the same zero-id test that GetPOSInfo uses to skip loading; here a failing test
        /// also shows a warning notification and returns false.
        /// </summary>
        public static bool CheckConfiguration(Context context)
        {
            bool isConfigured = false;

            if (GeneralConfiguration.RetailPkId == 0
                || GeneralConfiguration.POSPkId == 0)
            {
                isConfigured = false;
                UserInterfaceUtils.ShowNotificationWarning(context, "Дэлгүүр болон ПОС-ын тохиргоогоо хийнэ үү!", "Анхааруулга");
            }
            else
            {
                isConfigured = true;
            }

            return isConfigured;
        }
    }
}
