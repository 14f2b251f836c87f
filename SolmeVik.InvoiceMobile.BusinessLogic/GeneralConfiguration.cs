/*
 * Exposes application configuration values as typed static properties. Each property reads its
 * value again from ApplicationUtils.GetConfigurationValue on every access, with no caching.
 */
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.InvoiceMobile.BusinessLogic
{
    public class GeneralConfiguration
    {
        public static bool IsVatPayer
        {
            get
            {
                // A flag is true only when the stored value equals EntityValue.YES; any other
                // value reads as false.
                return ApplicationUtils.GetConfigurationValue("IsVatPayer") == EntityValue.YES;
            }
        }
        public static bool UseDocumentNumbering
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("UseDocumentNumbering") == EntityValue.YES;
            }
        }
        public static string SystemCurrencyId
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("SystemCurrencyId");
            }
        }
        public static decimal VatPercent
        {
            // decimal.Parse throws when the stored value is missing or not numeric, so the VAT
            // calculations that read this property fail with it.
            get { return (decimal.Parse(ApplicationUtils.GetConfigurationValue("VatPercent"))); }
        }
        public static string ItemTaxMethod
        {
            get
            {
                return ApplicationUtils.GetConfigurationValue("ItemTaxMethod");
            }

        }
    }
}
