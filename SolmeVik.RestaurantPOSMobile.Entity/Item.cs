using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Бараа
    /// </summary>
    public class Item : BaseInfoEntity, IStatusable
    {
        /// <summary>
        /// Байдал
        /// </summary>
        public string Status { get; set; }
    }
}
