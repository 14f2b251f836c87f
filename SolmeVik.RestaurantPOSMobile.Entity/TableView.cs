/*
 * Presents a table for display: view order, hall, waiter, statuses and its document keys.
 * HasDocument is a separate flag, not computed from DocumentPkIds, which may be null.
 */
using SolmeVik.FENVOTRO.Common;
using System.Collections.Generic;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class TableView : BaseInfoEntity
    {
        public int ViewOrder { get; set; }
        public long? HallPkId { get; set; }
        public string HallName { get; set; }
        public string ActiveStatus { get; set; }
        public long? WaiterPkId { get; set; }
        public string Status { get; set; }
        public bool HasDocument { get; set; }
        public List<long> DocumentPkIds { get; set; }
    }
}
