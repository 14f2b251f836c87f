/*
 * Maps a kitchen status and an integer BeginTime and EndTime range to a color string, with its own
 * string Status.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class KitchenStatusColor : BaseAuditableEntity, IStatusable
    {
        public string KitchenStatus { get; set; }

        public int BeginTime { get; set; }

        public int EndTime { get; set; }

        public string StatusColor { get; set; }

        public string Status { get; set; }
    }
}
