/*
 * Exposes application settings as static, typed properties, and reads the configuration store anew
 * on every access, so nothing read from it is cached. Yes/no flags compare the stored text with
 * EntityValue.YES or the literal "Y". Most numbers are parsed with a "0" prefix so that an empty
 * value becomes zero. Strings are returned unchanged. Only ConfigModel and POS hold state in
 * memory and must be assigned by callers. A few values, such as the currency id and voucher
 * percent, are fixed constants.
 */
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RestaurantPOSMobile.Entity;
using System;

namespace SolmeVik.RestaurantPOSMobile.BusinessLogic
{
    public class GeneralConfiguration
    {
        /// <summary>
        /// This must be assigned before CityTaxByItem is read, because that property dereferences
        /// it without a null check.
        /// </summary>
        public static Entity.Business.ConfigModel ConfigModel { get; set; }
        static POS pos;
        /// <summary>
        /// Until a POS has been assigned, each read returns a fresh POS that is not stored, so
        /// changes made to that instance are not seen by later reads.
        /// </summary>
        public static POS POS { get { if (pos == null) return new POS(); else return pos; } set { pos = value; } }

        /// <summary>
        /// This is true only when Restaurant is set and its TaxCalcType equals EntityValue.YES. A
        /// null Restaurant gives false.
        /// </summary>
        public static bool CityTaxByItem => ConfigModel.Restaurant != null && ConfigModel.Restaurant.TaxCalcType == EntityValue.YES;

        public static string CompanyType => ApplicationUtils.GetConfigurationValue("CompanyType");

        /// <summary>
        /// DateTime.Parse throws when the BeginBalanceDate value is null or cannot be read as a
        /// date, and it interprets the text with the current culture.
        /// </summary>
        public static DateTime OpeningBalanceDate => DateTime.Parse(ApplicationUtils.GetConfigurationValue("BeginBalanceDate"));

        public static string FinancialSystemName => ApplicationUtils.GetConfigurationValue("FinancialSystemName");

        /// <summary>
        /// The "0" prefix lets an empty or null setting convert to 0 instead of throwing. For
        /// example, "10" becomes "010", which parses as 10, and "" becomes "0".
        /// </summary>
        public static decimal VatPercent => Convert.ToDecimal("0" + ApplicationUtils.GetConfigurationValue("VatPercent"));

        public static decimal CityTaxPercent => Convert.ToDecimal("0" + ApplicationUtils.GetConfigurationValue("CityTaxPercent"));

        /// <summary>
        /// This uses the same prefix pattern for an integer. A setting of "15" reads as 15, while
        /// text with a decimal point throws FormatException.
        /// </summary>
        public static int POSOrderDeleteTime => Convert.ToInt32("0" + ApplicationUtils.GetConfigurationValue("POSOrderDeleteTime"));

        public static decimal TimeUnitValue => Convert.ToDecimal("0" + ApplicationUtils.GetConfigurationValue("TimeUnitValue"));

        public static bool IsPrintTeminalMerchantCopy => ApplicationUtils.GetConfigurationValue("IsPrintTeminalMerchantCopy") == EntityValue.YES;

        /// <summary>
        /// The value is compared with the literal "Y", case-sensitively, so "y" or "Yes" counts as
        /// false.
        /// </summary>
        public static bool IsPrintTotalItem => ApplicationUtils.GetConfigurationValue("IsPrintTotalItem") == "Y";

        public static bool IsPrintModifierPrice => ApplicationUtils.GetConfigurationValue("IsPrintModifierPrice") == "Y";

        public static bool IsClearCityTax => ApplicationUtils.GetConfigurationValue("IsClearCityTax") == EntityValue.YES;

        public static bool UseGuestQty => ApplicationUtils.GetConfigurationValue("UseGuestQty") == EntityValue.YES;

        public static bool UseGuestKey => ApplicationUtils.GetConfigurationValue("UseGuestKey") == EntityValue.YES;

        public static bool UseOrderType => ApplicationUtils.GetConfigurationValue("UseOrderType") == EntityValue.YES;

        public static bool HideLoyaltyCard => ApplicationUtils.GetConfigurationValue("HideLoyaltyCard") == "Y";

        public static bool IsPrintUserName => ApplicationUtils.GetConfigurationValue("IsPrintUserName") == "Y";

        public static decimal POSMaxAmount => Convert.ToDecimal("0" + ApplicationUtils.GetConfigurationValue("POSMaxAmount"));

        public static decimal POSMaxQty => Convert.ToDecimal("0" + ApplicationUtils.GetConfigurationValue("POSMaxQty"));

        public static string PrintByBill => ApplicationUtils.GetConfigurationValue("PrintByBill");

        public static bool PrintWifiPassword => ApplicationUtils.GetConfigurationValue("PrintWifiPassword") == EntityValue.YES;

        public static bool IsChooseWaiter => ApplicationUtils.GetConfigurationValue("IsChooseWaiter") == EntityValue.YES;

        public static bool IsPrintBillNo => ApplicationUtils.GetConfigurationValue("IsPrintBillNo") == "Y";
        public static bool SaveToVatpsBySms => ApplicationUtils.GetConfigurationValue("SaveToVatpsBySms") == "Y";
        public static bool UseKitchen => ApplicationUtils.GetConfigurationValue("UseKitchen") == EntityValue.YES; 

        public static bool IsVatPayer => ApplicationUtils.GetConfigurationValue("IsVatPayer") == "Y";
        /// <summary>
        /// This returns a YES/NO marker rather than a bool. For example, with IsCityTax true and
        /// HasCityTaxDirectSale false, a direct sale gives NO and a non-direct sale gives YES. With
        /// IsCityTax false the result is always NO. The single &amp; evaluates both operands, so
        /// HasCityTaxDirectSale is read whenever IsCityTax is true.
        /// </summary>
        public static string IsCityTaxPayer(bool isDirect)
        {
            return IsCityTax ? 
                (!HasCityTaxDirectSale & isDirect ? EntityValue.NO : EntityValue.YES) : 
                EntityValue.NO;
        }
        /// <summary>
        /// This reads the "IsCityTaxPayer" key, which shares its name with the method above, and
        /// returns it as a bool.
        /// </summary>
        public static bool IsCityTax => ApplicationUtils.GetConfigurationValue("IsCityTaxPayer") == "Y";

        public static string VatDistrictCode => ApplicationUtils.GetConfigurationValue("VatDistrictCode");
        public static bool HasCityTaxDirectSale => ApplicationUtils.GetConfigurationValue("HasCityTaxDirectSale") == EntityValue.YES;

        /// <summary>
        /// The value is fixed and is not read from configuration.
        /// </summary>
        public static string SystemCurrencyId => "MNT";

        public static string InvoiceNoPeriod => ApplicationUtils.GetConfigurationValue("InvoiceNoPeriod");

        public static string InvoiceNoType
        {
            get
            {
                string invoiceNoType = ApplicationUtils.GetConfigurationValue("InvoiceNoType");

                // A null or empty setting falls back to "Cashier", so callers never receive an
                // empty type.
                return (string.IsNullOrEmpty(invoiceNoType)) ? "Cashier" : invoiceNoType;
            }
        }

        public static bool IsVatpsSendByReportMonth => ApplicationUtils.GetConfigurationValue("IsVatpsSendByReportMonth") == EntityValue.YES;

        public static string ItemTaxMethod => ApplicationUtils.GetConfigurationValue("ItemTaxMethod");

        public static string DefaultVatpsCategoryId => ApplicationUtils.GetConfigurationValue("DefaultVatpsCategoryId");
        
        public static string LoyaltySystemServer => ApplicationUtils.GetConfigurationValue("LoyaltySystemServer");
        public static string LoyaltySystemDatabase => ApplicationUtils.GetConfigurationValue("LoyaltySystemDatabase");
        public static string HotelSystemServer => ApplicationUtils.GetConfigurationValue("HotelSystemServer");
        public static string HotelSystemDatabase => ApplicationUtils.GetConfigurationValue("HotelSystemDatabase");
        public static bool UseItemMake => ApplicationUtils.GetConfigurationValue("UseItemMake") == EntityValue.YES;
        /// <summary>
        /// The value is a constant 100, not configurable.
        /// </summary>
        public static decimal VoucherPaymentPercent => 100;
        public static string CandyToken => ApplicationUtils.GetConfigurationValue("CandyToken");
        public static string CandyMerchantId => ApplicationUtils.GetConfigurationValue("CandyMerchantId");
        public static string CandyMerchantName => ApplicationUtils.GetConfigurationValue("CandyMerchantName");
        public static string CandyMerchantAccount => ApplicationUtils.GetConfigurationValue("CandyMerchantAccount");

        public static string SocialPaySecretKey => ApplicationUtils.GetConfigurationValue("SocialPaySecretKey");
        public static string WebServiceAddress => ApplicationUtils.GetConfigurationValue("WebServiceAddress");
        /// <summary>
        /// There is no "0" prefix here. Convert.ToInt32 returns 0 for null but throws
        /// FormatException for an empty string.
        /// </summary>
        public static int WebServicePort => Convert.ToInt32(ApplicationUtils.GetConfigurationValue("WebServicePort"));
        /// <summary>
        /// This is returned as raw text rather than converted to a bool like the other flags.
        /// </summary>
        public static string UseFingerPrint => ApplicationUtils.GetConfigurationValue("UseFingerPrint");

        /// <summary>
        /// The three UPoint flags are read independently, so enabling use does not by itself enable
        /// adding or spending points.
        /// </summary>
        public static bool IsUseUPoint => ApplicationUtils.GetConfigurationValue("IsUseUPoint") == EntityValue.YES;
        public static bool IsAddUPoint => ApplicationUtils.GetConfigurationValue("IsAddUPoint") == EntityValue.YES;
        public static bool IsSpendUPoint => ApplicationUtils.GetConfigurationValue("IsSpendUPoint") == EntityValue.YES;

        public static bool PeriodCloseChangeDocumentDate => ApplicationUtils.GetConfigurationValue("PeriodCloseChangeDocumentDate") == EntityValue.YES;
        public static bool UseRestaurantOrder => ApplicationUtils.GetConfigurationValue("UseRestaurantOrder") == EntityValue.YES;
        public static bool IsBillByExpense => ApplicationUtils.GetConfigurationValue("IsBillByExpense") == EntityValue.YES;


        /// <summary>
        /// The Pocket host and realm values are returned exactly as stored, with no defaults
        /// applied when empty.
        /// </summary>
        public static string PocketOauthHost => ApplicationUtils.GetConfigurationValue("PocketOauthHost");
        public static string PocketMerchantHost => ApplicationUtils.GetConfigurationValue("PocketMerchantHost");
        public static string PocketRealm => ApplicationUtils.GetConfigurationValue("PocketRealm");

        /// <summary>
        /// This is true only when the stored value equals EntityValue.YES. A missing value gives
        /// false.
        /// </summary>
        public static bool UseTableMultiOrder => ApplicationUtils.GetConfigurationValue("UseTableMultiOrder") == EntityValue.YES;

    }
}
