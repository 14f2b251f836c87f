using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.BusinessLogic
{
    /// <summary>
    /// Genel Konfigurasyon Degerleri
    /// </summary>
    public class GeneralConfiguration
    {
        /// <summary>
        /// Belgelerde numaralama kullanılacak mı?
        /// </summary>
        public static bool UseDocumentNumbering => ApplicationUtils.GetConfigurationValue("UseDocumentNumbering") == EntityValue.YES;

        /// <summary>
        /// Vergi yüzdesi 1
        /// </summary>
        public static decimal VatPercent => decimal.Parse(ApplicationUtils.GetConfigurationValue("VatPercent"));

        /// <summary>
        /// Vergi yüzdesi 2
        /// </summary>
        public static decimal CityTaxPercent => decimal.Parse(ApplicationUtils.GetConfigurationValue("CityTaxPercent"));

        /// <summary>
        /// Vergi hesaplama Yöntemi
        /// </summary>
        public static string ItemTaxMethod => ApplicationUtils.GetConfigurationValue("ItemTaxMethod");

        /// <summary>
        /// Sistem Para Birimi Id
        /// </summary>
        public static string SystemCurrencyId => ApplicationUtils.GetConfigurationValue("SystemCurrencyId");

        /// <summary>
        /// Esdeğer ölçü birimi kullanılsın mı?
        /// </summary>
        public static bool UseEquivalentQty => ApplicationUtils.GetConfigurationValue("UseEquivalentQty") == EntityStatus.YES;
    }
}
