/*
 * Holds app-wide settings in static properties that other code sets and reads, supplies fixed
 * option lists for pickers, and turns decimals into display text. The format helpers differ only
 * in pattern: amounts are grouped with up to two decimals, quantities with up to six, and edit
 * fields and barcodes are not grouped. Separators follow the current culture.
 */
using System.Collections.Generic;

namespace SolmeVik.InvoiceMobile.BusinessLogic.Common
{
    using SolmeVik.InvoiceMobile.BusinessLogic;
    using SolmeVik.InvoiceMobile.Entity;
    using SolmeVik.FENVOTRO.Common;
    using SolmeVik.FENVOTRO.Entity;

    public static class Tools
    {
        public const string DefaultDocumentDesc = "Гар утаснаас үүсгэсэн нэхэмжлэх";
        public static bool Guide { get; set; }

        public static bool UseOffline { get; set; }

        public static bool AutoLoadReport { get; set; }

        public static bool IsAutoSave { get; set; }

        public static bool IsShowItemDetail { get; set; }

        public static string PrinterModel { get; set; }

        public static int NextRowCount { get; set; }

        public static List<PortableBillDesign> PortableBillDesigns { get; set; }

        /// <summary>
        /// Builds a new list on each call, so a caller may change it freely.
        /// </summary>
        public static List<int> GetNextRowCount()
        {
            return new List<int> { 2, 4, 6, 8, 10 };
        }

        public static bool IsVisibleBarcode { get; set; }

        public static bool IsVisibleItemCategoryAndBrand { get; set; }

        public static bool IsVisiblePrice { get; set; }

        /// <summary>
        /// Parses num, adds addNumber and formats the sum. Text that fails to parse counts as zero,
        /// so "abc" plus 5 gives "5". A sum of zero or below gives an empty string, as with "10"
        /// plus -10.
        /// </summary>
        public static string AddNumberAndToTextEdit(string num, decimal addNumber)
        {
            string result = string.Empty;
            try
            {
                decimal amount = 0.00m;
                decimal.TryParse(num, out amount);
                amount += addNumber;
                result = amount > 0.00m ? $"{string.Format("{0:##,##0.##}", amount)}" : string.Empty;
            }
            catch { }
            return result;
        }

        public class SpinnerModel
        {
            public string Value { get; set; }
            public string Name { get; set; }
        }

        public static List<string> GetCustomerType()
        {
            return new List<string>() { "Харилцагч", "Бэлтгэн нийлүүлэгч", "Ажилтан" };
        }

        public static List<string> GetIsCitizen()
            {
            return new List<string>() { "Байгууллага", "Хувь хүн" };
            }

        public static List<SpinnerModel> GetDayOfWeek()
        {
            // The first seven Value strings match DayOfWeek member names; All and NearBy are extra
            // choices, not days.
            return new List<SpinnerModel>
            {
                new SpinnerModel{ Value = "Monday", Name="Даваа" },
                new SpinnerModel{ Value="Tuesday", Name="Мягмар" },
                new SpinnerModel{ Value="Wednesday", Name="Лхагва" },
                new SpinnerModel{ Value="Thursday", Name="Пүрэв" },
                new SpinnerModel{ Value="Friday", Name="Баасан" },
                new SpinnerModel{ Value="Saturday", Name="Бямба" },
                new SpinnerModel{ Value="Sunday", Name="Ням" },
                new SpinnerModel{ Value="All", Name="Бүх" },
                new SpinnerModel{ Value="NearBy", Name="Надад ойр" },
            };
        }

        public static string AmountToText(this decimal value)
        {
            // The pattern keeps at least one integer digit and drops trailing zeros, so 1234.50
            // becomes 1,234.5 and 0 becomes 0.
            return $"{string.Format("{0:##,##0.##}", value)}";
        }

        public static string AmountToTextWithoutZero(decimal value)
        {
            // Zero gives null, so the field shows nothing instead of 0.
            return value == 0.00m ? null : $"{string.Format("{0:##,##0.##}", value)}";
        }

        public static string NumberEditToText(decimal value)
        {
            // No group separator and up to six decimals, so 1234.5 stays 1234.5.
            return $"{string.Format("{0:##0.######}", value)}";
        }

        public static string QtyToText(this decimal value)
        {
            return $"{string.Format("{0:##,##0.######}", value)}";
        }

        public static string BarcodeToText(decimal value)
        {
            // Prints every digit a decimal can hold after the point, with no grouping and no
            // trailing zeros, so a long numeric code such as 4901234567894 stays intact.
            return $"{string.Format("{0:0.############################}", value)}";
        }
    }
}
