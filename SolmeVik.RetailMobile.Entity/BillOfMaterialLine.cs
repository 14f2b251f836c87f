/*
 * Bill-of-material row linking a product key to a component item, with quantity, base quantity,
 * price and amount; it derives from BaseEntity rather than the auditable base.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    public class BillOfMaterialLine : BaseEntity, IStatusable
    {
        public long ProductPkId { get; set; }
        public long? AccountPkId { get; set; }
        public long ItemPkId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public decimal Qty { get; set; }
        public decimal BaseQty { get; set; }
        public decimal Price { get; set; }
        public decimal Amount { get; set; }
        public string Status { get; set; }
    }
}
