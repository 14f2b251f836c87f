/*
 * Links an item to a kitchen through nullable primary keys, carrying the kitchen's Id and Name
 * alongside; Status is a free string.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class ItemKitchenConfig : BaseAuditableEntity, IStatusable
    {
        public long? KitchenPkId { get; set; }

        public long? ItemPkId { get; set; }

        public string Status { get; set; }

        public string KitchenId { get; set; }

        public string KitchenName { get; set; }

        public ItemKitchenConfig()
        {
        }
    }
}
