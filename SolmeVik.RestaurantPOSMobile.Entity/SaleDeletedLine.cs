/*
 * Records a sale line removed from a document as one flat record: item, quantity, price, amount,
 * reason, table, printer, and the creation date and user of both the source document and the
 * removed line. The only logic is the constructor default for DeletedByBill.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.RestaurantPOSMobile.Entity
{
    public class SaleDeletedLine : BaseAuditableEntity, IStatusable, IDocumentEntity
    {
        public SaleDeletedLine()
        {
            // Object initializers run after the constructor, so an initializer that sets
            // DeletedByBill replaces this "N" default.
            DeletedByBill = "N";
        }
        public string DeletedByBill { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public long DocumentPkId { get; set; }
        public long ItemPkId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemType { get; set; }
        public string ItemPrintName { get; set; }
        public decimal Qty { get; set; }
        public decimal Price { get; set; }
        public decimal Amount { get; set; }
        public long? ReasonPkId { get; set; }
        public string ReasonName { get; set; }
        public long? RestaurantPkId { get; set; }
        public long? WaiterPkId { get; set; }
        public long? TablePkId { get; set; }
        public string TableName { get; set; }
        /// <summary>
        /// Nullable, so a copied record can leave the source document's and line's creation data
        /// unset.
        /// </summary>
        public DateTime? DocumentCreatedDate { get; set; }
        public string DocumentCreatedBy { get; set; }
        public DateTime? SaleLineCreatedDate { get; set; }
        public string SaleLineCreatedBy { get; set; }
        public string Status { get; set; }
        public long? PrinterPkId { get; set; }
    }
}
