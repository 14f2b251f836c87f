/*
 * Flat row for sale reports. It carries the date with month and time buckets, brand, department,
 * customer, seller, cashier, retail and warehouse names, the item, and quantities and amounts for
 * sales, refunds, discounts and ending stock. Unlike the entities beside it, it has no base class
 * or interface.
 */
using System;

namespace SolmeVik.RetailMobile.Entity
{
    public class SaleReportModel
    {
        public DateTime DocumentDate { get; set; }

        /// <summary>
        /// SaleMonth and SaleTime are separate columns, not computed from DocumentDate in this
        /// class, so a row may carry them filled in or left at 0 and null.
        /// </summary>
        public int SaleMonth { get; set; }
        public string SaleTime { get; set; }
        public string BrandName { get; set; }
        public string DepartmentId { get; set; }
        public string DepartmentName { get; set; }
        public string CustomerName { get; set; }
        public string SellerName { get; set; }
        public string CashierName { get; set; }
        public string RetailName { get; set; }
        public string WarehouseName { get; set;}
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public decimal SaleCount { get; set; }
        public decimal UnitCost { get; set; }
        public decimal EndQuantity { get; set; }
        public decimal EndAmt { get; set; }
        public decimal Qty { get; set; }
        public decimal BaseAmount { get; set; }
        public decimal Amount { get; set; }
        public decimal SaleAmount { get; set; }
        public decimal RefundAmount { get; set; }
        public string PaymentType { get; set; }
        public decimal DiscountAmount { get; set; }
    }
}
