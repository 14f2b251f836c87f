/*
 * Kitchen record that adds a nullable restaurant key and a string Status to the base info fields.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Гал тогоо
    /// </summary>
    public class Kitchen : BaseInfoEntity
    {
        public long? RestaurantPkId { get; set; }

        public string Status { get; set; }
    }
}
