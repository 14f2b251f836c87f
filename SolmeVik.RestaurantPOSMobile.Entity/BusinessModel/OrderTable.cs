/*
 * Pairs a table key with the document keys on that table and an optional waiter key.
 */
using SolmeVik.FENVOTRO.Common;
using System.Collections.Generic;

namespace SolmeVik.RestaurantPOSMobile.Entity.BusinessModel
{
    public class OrderTable
    {
        public List<long> DocumentPkIds { get; set; } 
        public long TablePkId { get; set; }
        public long? WaiterPkId { get; set; }
    }
}
