/*
 * Line of an issued invoice, tied to its header through DocumentPkId, with an item reference,
 * prices, VAT and amounts; ItemPkId may be null.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity
{
    public class IssuedInvoiceLine : BaseAuditableEntity, IDocumentEntity, IStatusable
    {
        public long DocumentPkId { get; set; }
        public long? ItemPkId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public decimal Qty { get; set; }
        public decimal Price { get; set; }
        public decimal PriceNonVat { get; set; }
        public decimal VatAmount { get; set; }
        public decimal AmountNonVat { get; set; }
        public decimal Amount { get; set; }
        public decimal PayAmount { get; set; }
        public string HasVat { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Static, so every line shares one callback: assigning it replaces the previous handler,
        /// and it stays null until set, so invoking it without a null check throws.
        /// </summary>
        public static Action<bool, Object> OnClosed { get; set; }
    }
}
