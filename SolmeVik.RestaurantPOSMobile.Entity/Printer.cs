/*
 * Printer record that adds only a string Status to the base info fields.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Принтер
    /// </summary>
    public class Printer : BaseInfoEntity, IStatusable
    {
        public string Status { get; set; }

        public Printer()
        {
        }
    }
}
