/*
 * Holds one order-sheet document as a flat list row. Each of customer, warehouse and IncWarehouse
 * is stored as a nullable key with its id and name beside it. It implements IDocumentListModel, so
 * code written against that interface can take it alongside the other document kinds.
 */
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.RetailMobile.Entity.Business
{
    public class OrderSheetDocumentListModel : IDocumentListModel
    {
        public long DocumentPkId { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentDesc { get; set; }
        public string DocumentType { get; set; }
        public long? CustomerPkId { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public long? WarehousePkId { get; set; }
        public string WarehouseId { get; set; }
        public string WarehouseName { get; set; }
        public long? IncWarehousePkId { get; set; }
        public string IncWarehouseId { get; set; }
        public string IncWarehouseName { get; set; }
        public string DocumentStatus { get; set; }
        /// <summary>
        /// Both quantity totals are nullable, so a row without them holds null rather than 0.
        /// </summary>
        public decimal? TotalQty { get; set; }
        public decimal? TotalReceiptQty { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ReceiptDate { get; set; }
        public DateTime? PaymentStatusChangedDate { get; set; }
    }
}
