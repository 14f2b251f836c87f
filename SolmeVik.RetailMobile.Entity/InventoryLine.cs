/*
 * Holds one stock movement line for an item in a warehouse. Each line carries its document key,
 * date and type, account keys, unit cost, and separate in and out quantities and amounts. The two
 * validation rules added at construction cover the warehouse and item keys.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Common.Validation.BusinessRules;

namespace SolmeVik.RetailMobile.Entity
{
    public class InventoryLine : BaseAuditableEntity, IDocumentEntity, IStatusable
    {
        public InventoryLine()
        {
            // Each new instance registers both rules. The first argument of each rule matches a
            // property name, so renaming WarehousePkId or ItemPkId means updating these strings.
            AddRule(new ValidateId("WarehousePkId", "Байршил сонгогдоогүй байна !"));
            AddRule(new ValidateId("ItemPkId", "Бараа сонгогдоогүй байна !"));
        }

        public long DocumentPkId { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentType { get; set; }


        public long ItemPkId { get; set; }
        public long WarehousePkId { get; set; }
        public long AccountPkId { get; set; }
        public long? CostAccountPkId { get; set; }
        public long? OppAccountPkId { get; set; }
        public long? ProductPkId { get; set; }
        public long? DepartmentPkId { get; set; }
        public decimal UnitCost { get; set; }
        public decimal InQty { get; set; }
        public decimal OutQty { get; set; }
        public decimal InAmt { get; set; }
        public decimal OutAmt { get; set; }
        public decimal SaleAmtNonVat { get; set; }
        public decimal SaleRefundAmtNonVat { get; set; }
        public string IsDebit { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string Status { get; set; }
    }
}
