/*
 * Per-warehouse stock row for one item, giving the on-hand quantity, unit cost and end amount
 * together with the warehouse's key, code and name.
 */
namespace SolmeVik.RetailMobile.Entity
{
    public class ItemBalanceModel
    {
        public long ItemPkId { get; set; }

        public long WarehousePkId { get; set; }
        public string WarehouseId { get; set; }
        public string WarehouseName { get; set; }

        public decimal OnHand { get; set; }
        public decimal UnitCost { get; set; }
        public decimal EndAmt { get; set; }
    }
}
