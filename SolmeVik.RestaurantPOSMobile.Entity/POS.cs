/*
 * Point-of-sale terminal record with an optional discount template and warehouse, plus Candy token
 * and merchant strings. Every field is a plain auto-property with no validation.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Бараа борлуулалтын төхөөрөмж
    /// </summary>
    public class POS : BaseInfoEntity, IStatusable
    {
        public long? DiscountTemplatePkId { get; set; }

        public long? WarehousePkId { get; set; }

        public string CandyToken { get; set; }

        public string CandyMerchantName { get; set; }

        public string CandyMerchantId { get; set; }

        public string CandyMerchantAccount { get; set; }

        public string Status { get; set; }

        public POS()
        {
        }
    }
}
