/*
 * Modifier definition that adds only a string Status to BaseInfoEntity; ModifierItem rows point to
 * it through ModifierPkId.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// Нэмэлт нэмэгдэл, жин тогтоох
    /// </summary>
    public class Modifier : BaseInfoEntity, IStatusable
    {
        public string Status { get; set; }

        public Modifier()
        {
        }
    }
}
