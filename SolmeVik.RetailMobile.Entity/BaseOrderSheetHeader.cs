/*
 * Order-sheet header that carries document identity, two warehouse keys, a customer key, ordered
 * and received quantity totals, receipt and payment-status dates, and order and record statuses on
 * top of the auditable base.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

using System;

namespace SolmeVik.RetailMobile.Entity
{
    public class BaseOrderSheetHeader : BaseAuditableEntity, IDocumentEntity, IStatusable
    {
        /// <summary>
        /// Stored separately from PkId, unlike the alias in BaseDocument, so the two values can
        /// differ.
        /// </summary>
        public long DocumentPkId { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentDesc { get; set; }
        public string DocumentType { get; set; }
        public string Type { get; set; }

        public long? WarehousePkId { get; set; }
        public long? InWarehousePkId { get; set; }

        public long? CustomerPkId { get; set; }
        
        public decimal TotalQty { get; set; }
        public decimal TotalReceiptQty { get; set; }
        public DateTime? PaymentStatusChangedDate { get; set; }

        public DateTime? ReceiptDate { get; set; }
        public string OrderStatus { get; set; }
        public string Status { get; set; }
    }
}
