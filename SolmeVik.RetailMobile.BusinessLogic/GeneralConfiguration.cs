/*
 * Static access point for retail settings. Most properties read a named configuration value
 * through ApplicationUtils.GetConfigurationValue on every access, with no caching here, and turn
 * it into a flag, a decimal or a raw string. A few plain static properties hold values that
 * callers assign. Flag properties are true only when the stored value equals EntityValue.YES, so a
 * missing or differently spelled value reads as false.
 */
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.RetailMobile.Entity;

namespace SolmeVik.RetailMobile.BusinessLogic
{
    public class GeneralConfiguration
    {
        public static ConfigModel ConfigModel { get; set; }

        public static bool UseDocumentNumbering
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("UseDocumentNumbering") == EntityValue.YES;
            }
        }

        /// <summary>
        /// Unlike the boolean flags, the tax payer settings are returned as raw strings, so callers
        /// must compare them themselves.
        /// </summary>
        public static string IsVatPayer
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("IsVatPayer");
            }
        }

        public static string IsCityTaxPayer
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("IsCityTaxPayer");
            }
        }

        public static decimal VatPercent
        {
            get
            {
                // decimal.Parse uses the current culture and throws if the value is null, empty or
                // not a number. For example, "18" gives 18, while an empty value throws a
                // FormatException.
                return decimal.Parse(ApplicationUtils.GetConfigurationValue("VatPercent"));
            }
        }

        public static decimal CityTaxPercent
        {
            get
            {
                return decimal.Parse(ApplicationUtils.GetConfigurationValue("CityTaxPercent"));
            }
        }

        public static string ItemTaxMethod
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("ItemTaxMethod");
            }
        }

        public static string DefaultVatpsCategoryId
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("DefaultVatpsCategoryId");
            }
        }

        /// <summary>
        /// RetailPkId, POSPkId and CompanyName are never set by this class; they stay 0 or null
        /// until assigned.
        /// </summary>
        public static long RetailPkId { get; set; }

        public static long POSPkId { get; set; }

        public static bool IsMultiDepartmentItem
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("IsMultiDepartmentItem") == EntityValue.YES;
            }
        }

        public static bool BillByProductDepartment
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("BillByProductDepartment") == EntityValue.YES;
            }
        }

        public static string CompanyName { get; set; }

        public static string InvoiceNoType
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("InvoiceNoType");
            }
        }

        public static string CheckInventoryBalance
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("CheckInventoryBalance");
            }
        }
    }
}
