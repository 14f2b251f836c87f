/*
 * Discount template header with a date range, a string flag for whole-item discounts and a string
 * Status, added to BaseInfoEntity.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class DiscountTemplate : BaseInfoEntity, IStatusable
    {
        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public string IsWholeItemDiscount { get; set; }

        public string Status { get; set; }

        public DiscountTemplate()
        {
        }
    }
}
