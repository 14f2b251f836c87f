/*
 * Stores a sale line's item, old and new quantities and base price and amount. It also records the
 * sale's document number and date, the cashier, retail, POS and manager keys, an optional reason,
 * and the creation stamp of the original sale line.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.RetailMobile.Entity
{
    public class SaleDeletedLine : BaseAuditableEntity, IStatusable
    {
        public long DocumentPkId { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public long? CashierPkId { get; set; }
        public long? RetailPkId { get; set; }
        public long? POSPkId { get; set; }
        public long? ManagerPkId { get; set; }

        public long ItemPkId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public decimal Qty { get; set; }
        /// <summary>
        /// Qty and OldQty are both kept, so the difference can be read back directly; for example,
        /// 5 and 2 give 3. IsDeleted is a text flag, not a bool.
        /// </summary>
        public decimal OldQty { get; set; }
        public string IsDeleted { get; set; }
        public decimal BasePrice { get; set; }
        public decimal BaseAmount { get; set; }
        public long? ReasonPkId { get; set; }
        public string ReasonName { get; set; }
        public DateTime? SaleLineCreatedDate { get; set; }
        public string SaleLineCreatedBy { get; set; }
        public string Status { get; set; }
    }
}
