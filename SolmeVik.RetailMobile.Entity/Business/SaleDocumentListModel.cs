/*
 * Holds one sale document as a list row: the bill number, cashier, retail, customer and seller
 * keys, shipping and tax-bill details, and totals split by amount, discount, payment channel and
 * loyalty points. Like SaleHeader it implements IDocumentListModel and repeats many SaleHeader
 * property names, so the shared values line up by name. It has no Status or POSPkId, which
 * SaleHeader has, and it adds LoanCustomerName and BillDocumentPkId.
 */
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;

namespace SolmeVik.RetailMobile.Entity.Business
{
    public class SaleDocumentListModel : IDocumentListModel
    {
        /// <summary>
        /// Keys to related records are nullable, so a sale with no cashier, retail point, customer
        /// or seller holds null rather than 0.
        /// </summary>
        public long? CashierPkId { get; set; } 
        public long? RetailPkId { get; set; }
        public string TaxPayerId { get; set; }
        public long? CustomerPkId { get; set; }
        public long? SellerPkId { get; set; }
        /// <summary>
        /// BillNumber is a non-nullable long, so an unset bill number reads as 0, not null.
        /// </summary>
        public long BillNumber { get; set; } 
        public string ShippingAddress { get; set; }
        public string ShippingName { get; set; } 
        public string ShippingPhone { get; set; }
        public string TaxBillNo { get; set; } 
        public string TaxCustomerType { get; set; } 
        public string TaxCustomerId { get; set; } 
        public string TaxCustomerName { get; set; } 
        public DateTime? TaxBillDate { get; set; } 
        /// <summary>
        /// The money and quantity totals are non-nullable decimals and read 0 when they are not
        /// filled.
        /// </summary>
        public decimal TotalAmount { get; set; } 
        public decimal TotalBaseAmount { get; set; } 
        public decimal TotalPayAmount { get; set; } 
        public decimal TotalAmountNonVat { get; set; }
        public decimal ItemDiscountPercent { get; set; }
        public decimal CardDiscountPercent { get; set; }
        public decimal VatAmount { get; set; }
        public decimal CityTaxAmount { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        public decimal CashAmount { get; set; }
        public decimal BankAmount { get; set; }
        public decimal LoanAmount { get; set; }
        public decimal GiftAmount { get; set; }
        public decimal TotalItemQty { get; set; }
        public decimal TotalItemCount { get; set; }
        /// <summary>
        /// This is the only nullable total, so null here stays distinct from a refunded amount of
        /// 0.
        /// </summary>
        public decimal? TotalRefundedAmount { get; set; }
        public string TaxStatus { get; set; }
        /// <summary>
        /// IsSent is a string flag, not a bool, so checks on it compare text.
        /// </summary>
        public string IsSent { get; set; }
        public decimal TotalItemDiscount { get; set; }
        public decimal TotalCardDiscount { get; set; }
        public decimal TotalEPosAddedPoint { get; set; }
        public decimal TotalEPosUsedPoint { get; set; }
        public decimal TotalCardUsedBonus { get; set; }
        public string CardId { get; set; }
        public decimal TotalAmountVat { get; set; }
        public decimal VoucherAmount { get; set; }
        public decimal TotalCardAddedBonus { get; set; }
        public long? BillDocumentPkId { get; set; }
        public long DocumentPkId { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentType { get; set; }
        public string DocumentDesc { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string LoanCustomerName { get; set; }
    }
}
