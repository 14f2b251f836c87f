/*
 * One order-sheet line that points to its document through DocumentPkId and records the item, its
 * group, measure and account keys, ordered and received quantities, packaging figures and a note.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;


namespace SolmeVik.RetailMobile.Entity
{
    public class BaseOrderSheetLine : BaseAuditableEntity, IDocumentEntity, IStatusable
    { 
        /// <summary>
        /// A plain stored field independent of PkId, unlike the alias in BaseDocument.
        /// </summary>
        public long DocumentPkId { get; set; }

        public long ItemPkId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public long ItemGroupPkId { get; set; }
        public string ItemGroupId { get; set; }
        public long? AccountPkId { get; set; }
        public long? MeasureGroupPkId { get; set; }
        public long? BaseMeasurePkId { get; set; }
        public decimal BaseMeasureQty { get; set; }
        public long? MeasurePkId { get; set; }
        public string MeasureId { get; set; }
        public string MeasureName { get; set; }
        
        /// <summary>
        /// Qty and ReceiptQty are stored separately, and nothing here keeps them consistent with
        /// the header's TotalQty and TotalReceiptQty.
        /// </summary>
        public decimal Qty { get; set; }
        public decimal ReceiptQty { get; set; }

        public string PaymentType { get; set; }         
        public decimal PackageQty { get; set; }
        public decimal QtyInPackage { get; set; }
        public decimal EndQty { get; set; }
        public string Note { get; set; }
        
        public string Status { get; set; }
    }
}
