/*
 * Builds print jobs for a Bluetooth portable printer and hands them to PortablePrinterUtils.Print,
 * using the printer name, model and counts held in Tools. Each public method first checks the
 * Bluetooth printer; if that fails, it shows a warning and stops, and after printing it shows a
 * success notification. TestPrint sends fixed sample text and a QR code, PrintDocument prints a
 * DataSet through a stored bill design, and PrintItemPriceTag prints one image. The text and image
 * jobs end with the blank lines built by AddNextRowCount.
 */
using Android.App;
using Android.Bluetooth;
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
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SolmeVik.RetailMobile
{
    public class PrinterUtils
    {
        /// <summary>
        /// Warning texts shown when the Bluetooth printer check fails or when no bill design id is
        /// available.
        /// </summary>
        public const string WARNING_MSG_PRINTER_NOT_CONNECTED = "Принтер холбогдоогүй байна!";
        public const string WARNING_MSG_DESIGN_NOT_CONFIGURED = "Баримтын загвар тохируулаагүй байна!";

        public static void TestPrint(Activity activity)
        {
            if (!PortablePrinterUtils.CheckBluetoothPrinter(activity))
            {
                UserInterfaceUtils.ShowWarning(activity, WARNING_MSG_PRINTER_NOT_CONNECTED);
                return;
            }

            List<JavaPrintModel> printList = new List<JavaPrintModel>();
            printList.Add(new JavaPrintModel() { LineText = "Test ==> BEGIN" });
            printList.Add(new JavaPrintModel() { LineText = "    Contoso Systems LLC " });
            printList.Add(new JavaPrintModel() { LineText = "    Контосо Системс ХХК " });
            // A 50-character digit run and the Latin and Cyrillic alphabets let the user check
            // line width and character support on paper.
            printList.Add(new JavaPrintModel() { LineText = "12345678901234567890123456789012345678901234567890" });
            printList.Add(new JavaPrintModel() { LineText = "ABCDEFGHIJKLMNOPQRSTUVWXYZ" });
            printList.Add(new JavaPrintModel() { LineText = "abcdefghijklmnopqrstuvwxyz" });
            printList.Add(new JavaPrintModel() { LineText = "АЭИОУӨҮЯЕЁЮЙЫЪЬ" });
            printList.Add(new JavaPrintModel() { LineText = "аэиоуөүяеёюйыъь" });
            printList.Add(new JavaPrintModel() { LineText = "БВГДЖЗКЛМНПРСТФХЦЧШЩ" });
            printList.Add(new JavaPrintModel() { LineText = "бвгджзклмнпрстфхцчшщ" });
            printList.Add(new JavaPrintModel() { LineText = "Test ==> END" });
            // The last content line carries IsQrCode set to true, and the blank feed lines follow
            // it.
            printList.Add(new JavaPrintModel() { LineText = "123456789abcdefghijklmnopqrstuvwxyz", IsQrCode = true });
            printList.AddRange(AddNextRowCount());

            PortablePrinterUtils.Print(activity, Tools.Printer, Tools.PrinterModel, printList);
            UserInterfaceUtils.ShowNotificationInfo(activity, "Амжилттай хэвлэгдлээ.", "Амжилттай.");
        }

        /// <summary>
        /// Returns Tools.NextRowCount empty-text lines; for example, a count of 3 gives three blank
        /// lines, and zero or a negative count gives an empty list.
        /// </summary>
        private static List<JavaPrintModel> AddNextRowCount()
        {
            List<JavaPrintModel> printList = new List<JavaPrintModel>();
            for (int i = 0; i < Tools.NextRowCount; i++)
            {
                printList.Add(AddEmptyLine());
            }
            return printList;
        }

        private static JavaPrintModel AddEmptyLine()
        {
            return new JavaPrintModel() { LineText = string.Empty };
        }

        public static void PrintDocument(Activity activity, string documentType, DataSet billData)
        {
            if (!PortablePrinterUtils.CheckBluetoothPrinter(activity))
            {
                UserInterfaceUtils.ShowWarning(activity, WARNING_MSG_PRINTER_NOT_CONNECTED);
                return;
            }

            long billDesignPkId = 0;
            // Only the "Sale" type maps to a design; any other type keeps id 0 and ends at the
            // design warning below.
            if (documentType == "Sale")
            {
                billDesignPkId = Tools.SaleBillDesignPkId;
            }

            if (billDesignPkId == 0)
            {
                UserInterfaceUtils.ShowWarning(activity, WARNING_MSG_DESIGN_NOT_CONFIGURED);
                return;
            }

            // Picks the cached design rows for that id; if none match, an empty list is still
            // passed to Print.
            List<PortableBillDesign> portableBillDesigns = LocalDatabase.PortableBillDesigns.Where(a => a.BillDesignPkId == billDesignPkId).ToList();
            // Print also receives the copy count, the feed-line count and four field names, all
            // passed as given.
            PortablePrinterUtils.Print(activity
                , Tools.Printer
                , Tools.PrinterModel
                , portableBillDesigns
                , billData
                , false
                , Tools.PrintCount
                , Tools.NextRowCount
                , new List<string>() { "TaxBillNo", "TaxLottery", "VatpsAmount", "TaxQRData" });
            UserInterfaceUtils.ShowNotificationInfo(activity, "Амжилттай хэвлэгдлээ.", "Амжилттай.");
        }

        public static void PrintItemPriceTag(Activity activity, byte[] image)
        {
            if (!PortablePrinterUtils.CheckBluetoothPrinter(activity))
            {
                UserInterfaceUtils.ShowWarning(activity, WARNING_MSG_PRINTER_NOT_CONNECTED);
                return;
            }

            List<JavaPrintModel> printList = new List<JavaPrintModel>();

            // The price tag is a single image line, followed by the feed lines.
            printList.Add(new JavaPrintModel()
            {
                Image = image
            }); printList.AddRange(AddNextRowCount());
            PortablePrinterUtils.Print(activity, Tools.Printer, Tools.PrinterModel, printList);
            UserInterfaceUtils.ShowNotificationInfo(activity, "Амжилттай хэвлэгдлээ.", "Амжилттай.");
        }
    }
}
