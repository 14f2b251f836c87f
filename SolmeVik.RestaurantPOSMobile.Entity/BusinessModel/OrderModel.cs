/*
 * Bundles an order header with its order lines and a document number, all as plain settable
 * properties.
 */
using System.Collections.Generic;

namespace SolmeVik.RestaurantPOSMobile.Entity.BusinessModel
{
    public class OrderModel
    {
        public SolmeVik.RestaurantPOS.OrderHeader OrderHeader { get; set; }
        public List<SolmeVik.RestaurantPOS.OrderLine> OrderLines { get; set; }
        public string DocumentNumber { get; set; }
    }
}
