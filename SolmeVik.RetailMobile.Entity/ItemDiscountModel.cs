/*
 * Holds a discount percent, a discount value, an optional price-channel key and a price.
 */
namespace SolmeVik.RetailMobile.Entity
{
    public class ItemDiscountModel
    {
        public decimal DiscountPercent{ get; set; }
        public decimal Discount { get; set; } 
        public long? ItemPriceChannelPkId { get; set; }
        public decimal Price { get; set; }
    }
}
