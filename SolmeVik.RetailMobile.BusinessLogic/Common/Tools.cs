/*
 * Holds app-wide settings as static mutable properties, shared by every caller with no
 * synchronization, alongside fixed option lists for settings pickers and helpers that turn
 * decimals and text into display strings. Each option-list method builds a new list on every call.
 * Most formatting helpers use the pattern "##,##0.##": group separators from the current culture
 * and at most two decimals.
 */
using System.Collections.Generic;

namespace SolmeVik.RetailMobile.BusinessLogic.Common
{
    public static class Tools
    {
        /// <summary>
        /// A static field rather than a const, so any code can reassign it at runtime.
        /// </summary>
        public static int CAMERA_REQUEST = 1001;
        public const string DefaultDocumentDesc = "Гар утаснаас үүсгэсэн баримт";
        public static ActionType CurrentActionType { get; set; }
        public static bool Guide { get; set; }
        public static bool UseOffline { get; set; }
        public static bool CustomerLastName { get; set; }
        public static bool CustomerCategory { get; set; }
        public static bool CustomerPicture { get; set; }
        public static bool CustomerAddress { get; set; }
        public static bool CustomerStatus { get; set; }
        public static bool ItemFilter { get; set; }
        public static bool ItemPicture { get; set; }
        public static bool ItemPackage { get; set; }
        public static bool PrintLogo { get; set; }
        public static bool IPOS { get; set; }
        public static bool PrintBarcode { get; set; }
        public static bool EBarimt { get; set; }
        public static bool UseTraffic { get; set; }
        public static string CustomerSort { get; set; }
        public static string ItemSort { get; set; }
        public static int PrintCount { get; set; }
        public static int PaperSize { get; set; }
        public static string PrinterModel { get; set; }
        public static string Printer { get; set; }
        public static long SaleBillDesignPkId { get; set; }
        public static bool UseSeller { get; set; }
        public static bool UseCustomer { get; set; }
        public static int NextRowCount { get; set; }
        public static string LastGetPOSInfoDate { get; set; }
        public static string LastGetBillDesignDate { get; set; }
        public static string StoreName { get; set; }
        /// <summary>
        /// Exact, case-sensitive comparison, so "service" or null gives false.
        /// </summary>
        public static bool IsService(string itemType)
        {
            return itemType == "Service";
        }

        public class SpinnerModel
        {
            public string Value { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// A fresh list is returned on every call, so callers can change it without affecting
        /// others.
        /// </summary>
        public static List<int> GetNextRowCount()
        {
            return new List<int>() {1, 2, 3, 4, 5, 6, 7, 8, 9, 10};
        }

        public static List<int> GetPrintCount()
        {
            return new List<int>() {1, 2, 3};
        }

        public static List<string> GetPrinterModel()
        {
            return new List<string>()
            {
                "M58",
                "M80",
                "RONGTA",
                "MTP",
                "WOOSIM",
                "T12",
                "T10",
                "GPRINTER",
                "PLUS"
            };
        }

        public static List<int> GetPrinterPaperSize()
        {
            return new List<int>() {58, 80, 114};
        }

        /// <summary>
        /// Value is the key to compare or store, and Name is the text to display. The last two
        /// entries are filters, not weekdays.
        /// </summary>
        public static List<SpinnerModel> GetDayOfWeek()
        {
            return new List<SpinnerModel>()
            {
                new SpinnerModel() {Value = "Monday", Name = "Даваа"},
                new SpinnerModel() {Value = "Tuesday", Name = "Мягмар"},
                new SpinnerModel() {Value = "Wednesday", Name = "Лхагва"},
                new SpinnerModel() {Value = "Thursday", Name = "Пүрэв"},
                new SpinnerModel() {Value = "Friday", Name = "Баасан"},
                new SpinnerModel() {Value = "Saturday", Name = "Бямба"},
                new SpinnerModel() {Value = "Sunday", Name = "Ням"},
                new SpinnerModel() {Value = "All", Name = "Бүх"},
                new SpinnerModel() {Value = "NearBy", Name = "Надад ойр"},
            };
        }

        /// <summary>
        /// Both null and empty text become an em dash, so a label never shows blank.
        /// </summary>
        public static string ConvertToText(string text)
        {
            if (!string.IsNullOrEmpty(text))
                return text;
            return "\u2014";
        }

        /// <summary>
        /// For example, 1234.567 gives "1,234.57" in a comma-grouping culture, while 0 gives
        /// zeroText instead of "0".
        /// </summary>
        public static string ConvertToText(decimal num, string zeroText = "\u2014")
        {
            if (num != 0)
                return string.Format("{0:##,##0.##}", num);
            return zeroText;
        }

        /// <summary>
        /// Keeps up to six decimals and drops trailing zeros, so 2.500000 gives "2.5".
        /// </summary>
        public static string QtyToText(this decimal value)
        {
            return string.Format("{0:##,##0.######}", value);
        }

        public static string AmountToText(this decimal value)
        {
            return string.Format("{0:##,##0.##}", value);
        }

        /// <summary>
        /// Unlike ConvertToText, zero gives null rather than a dash.
        /// </summary>
        public static string AmountToTextWithoutZero(decimal value)
        {
            if (value != 0)
                return string.Format("{0:##,##0.##}", value);
            return null;
        }

        /// <summary>
        /// Steps a number shown in a text box by addNumber. For example, "3" with -1 gives "2", but
        /// "1" with -1 gives an empty string, because a total of zero or less is shown blank.
        /// </summary>
        public static string AddNumberAndToTextEdit(string num, decimal addNumber)
        {
            string str = string.Empty;
            try
            {
                decimal result = 0;
                // A failed parse leaves result at 0, so null or non-numeric text counts as zero.
                // The default number style accepts group separators, so text produced by the
                // formatters here parses back.
                decimal.TryParse(num, out result);
                result += addNumber;
                // If the addition overflows, the exception is caught below and the empty string is
                // returned.
                str = result <= 0 ? string.Empty : string.Format("{0:##,##0.##}", result);
            }
            catch
            {
            }

            return str;
        }

        /// <summary>
        /// Null or unparsable text gives 0 rather than an error.
        /// </summary>
        public static decimal ConvertToDecimal(string num)
        {
            decimal result = 0;
            try
            {
                decimal.TryParse(num, out result);
            }
            catch
            {
            }

            return result;
        }

        public static bool IsBatchItem(string itemType)
        {
            // "Service" also counts here, so any item for which IsService is true is also treated
            // as a batch item.
            return itemType == "Batch" || itemType == "Service";
        }

        public enum ActionType
        {
            CUSTOMER,
            ITEM,
            SALEORDER,
            DELIVERY,
            TRANSFERORDER,
            TRANSFER,
            RCVBALANCE,
            RCVDOCUMENT,
            SALEREFUND,
            MERCHANDISING,
            ASSETPROPERTY,
        }
    }
}
