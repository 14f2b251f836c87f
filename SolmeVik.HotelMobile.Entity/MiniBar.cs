/*
 * Minibar stock entry for a room type: an item key, a copied item id and name, a quantity, a sale
 * price and an amount.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HotelMobile.Entity
{
    public class MiniBar : BaseInfoEntity, IStatusable
    {
        public long? RoomTypePkId { get; set; }
        public long? ItemPkId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public int Qty { get; set; }
        public decimal SalePrice { get; set; }
        /// <summary>
        /// Amount is stored, not computed here from Qty times SalePrice.
        /// </summary>
        public decimal Amount { get; set; }
        public string Status { get; set; }
    }
}
