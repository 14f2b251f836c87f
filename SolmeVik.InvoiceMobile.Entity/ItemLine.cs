/*
 * Item line of a document, linked to its header by DocumentPkId, with barcode, price, discount and
 * VAT values. It implements IItemLine, and its Status is NotMapped, so it is not stored.
 */
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity
{
    public class ItemLine : BaseAuditableEntity, IItemLine, IDocumentEntity, IStatusable
    {
        public long DocumentPkId { get; set; }
        public long ItemPkId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string Barcode { get; set; }
        public decimal Qty { get; set; }
        public decimal Price { get; set; }
        public decimal PriceNonVat { get; set; }
        public decimal DiscountPercent { get; set; }
        public decimal DiscountAmount { get; set; }
        public string DiscountType { get; set; }
        public string HasVat { get; set; }
        /// <summary>
        /// Read-only display text derived from HasVat: a value equal to EntityStatus.YES gives the
        /// first label, and anything else, including null, gives the second; the string comparison
        /// is case-sensitive.
        /// </summary>
        public string HasVatStr
        { get { return HasVat == EntityStatus.YES ? "Тийм" : "Үгүй"; } }
        public decimal VatAmount { get; set; }
        public decimal AmountNonVat { get; set; }
        public decimal Amount { get; set; }
        [NotMapped]
        public string Status { get; set; }
    }
}
