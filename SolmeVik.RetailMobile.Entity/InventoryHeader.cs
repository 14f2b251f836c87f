/*
 * Document-entity header that adds two optional warehouse keys, WarehousePkId and ToWarehousePkId,
 * an optional account key and a status string.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RetailMobile.Entity
{
    public class InventoryHeader : BaseDocumentEntity, IStatusable
    {
        public long? WarehousePkId { get; set; }
        public long? ToWarehousePkId { get; set; }
        public long? AccountPkId { get; set; }
        public string Status { get; set; }

    }
}
