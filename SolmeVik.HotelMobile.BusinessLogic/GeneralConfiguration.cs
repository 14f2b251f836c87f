/*
 * Exposes hotel settings as static properties that read the configuration again on every access,
 * with no caching.
 */
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HotelMobile.BusinessLogic
{
    public class GeneralConfiguration
    {
        /// <summary>
        /// Flags are true only when the stored value equals EntityValue.YES; any other value,
        /// including a missing one, gives false.
        /// </summary>
        public static bool ChooseCustomerCheckIn => ApplicationUtils.GetConfigurationValue("ChooseCustomerCheckIn") == EntityValue.YES;
        public static string IsVatPayer => ApplicationUtils.GetConfigurationValue("IsVatPayer");
        public static string IsCityTaxPayer => ApplicationUtils.GetConfigurationValue("IsCityTaxPayer");
        public static bool IsFreeVat => ApplicationUtils.GetConfigurationValue("IsFreeVat") == EntityValue.YES;
        /// <summary>
        /// Convert.ToDecimal parses with the current culture; a null value gives 0 and non-numeric
        /// text throws FormatException.
        /// </summary>
        public static decimal CityTaxPercent => System.Convert.ToDecimal(ApplicationUtils.GetConfigurationValue("CityTaxPercent"));
        public static decimal VatPercent => System.Convert.ToDecimal(ApplicationUtils.GetConfigurationValue("VatPercent"));
        public static bool UsePricePolice => ApplicationUtils.GetConfigurationValue("UsePricePolice") == EntityValue.YES;
    }
}
