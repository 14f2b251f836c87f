/*
 * Records a table's state by its key, with ActiveStatus and Status kept as separate strings.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class TableStatus : BaseAuditableEntity, IStatusable
    {
        public long TablePkId { get; set; }
        public string ActiveStatus { get; set; }
        public string Status { get; set; }
    }
}
