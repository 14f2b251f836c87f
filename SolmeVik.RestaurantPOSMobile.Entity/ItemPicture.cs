/*
 * Stores one picture as raw bytes for the item given by the non-nullable ItemPkId, plus a string
 * Status.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    /// <summary>
    /// барааны зураг
    /// </summary>
    public class ItemPicture : BaseAuditableEntity, IStatusable
    {
        public long ItemPkId { get; set; }

        public byte[] Picture { get; set; }

        public string Status { get; set; }

        public ItemPicture()
        {
        }
    }
}
