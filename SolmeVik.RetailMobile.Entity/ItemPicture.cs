/*
 * Auditable record pairing an item key with raw picture bytes.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.RetailMobile.Entity
{
    public class ItemPicture : BaseAuditableEntity
    {
        public long ItemPkId { get; set; }
        public byte[] Picture { get; set; }
    }
}
