/*
 * Ties an item to a modifier through nullable keys. It holds minimum, maximum and maximum-limit
 * quantities, a string IsGroup flag and a view order. It derives from BaseEntity rather than the
 * auditable base.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class ModifierItem : BaseEntity, IStatusable
    {
        public long? ItemPkId { get; set; }

        public long? ModifierPkId { get; set; }

        public decimal MinQty { get; set; }

        public decimal MaxQty { get; set; }

        public decimal MaxLimitQty { get; set; }

        public string IsGroup { get; set; }

        public int ViewOrder { get; set; }

        public string Status { get; set; }

        public string ModifierId { get; set; }

        public string ModifierName { get; set; }


    }
}
