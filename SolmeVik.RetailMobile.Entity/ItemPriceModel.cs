/*
 * Price row for one item in one price channel on a given date, carrying the channel code and name
 * plus purchase, sale and whole prices and the whole quantity.
 */
using System;
namespace SolmeVik.RetailMobile.Entity
{
    public class ItemPriceModel
    {
        public DateTime PriceDate { get; set; }
        public long PriceChannelPkId { get; set; }
        public string PriceChannelId { get; set; }
        public string PriceChannelName { get; set; }
        public long ItemPkId { get; set; }
        public decimal PurchasePrice { get; set; }
        public decimal Price { get; set; }
        public decimal WholePrice { get; set; }
        public decimal WholeQty { get; set; }
    }
}
