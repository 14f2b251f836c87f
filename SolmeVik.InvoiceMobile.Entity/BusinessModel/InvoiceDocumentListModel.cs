/*
 * Flat row for invoice lists that places header, customer, bank, employee and single item-line
 * values side by side in one object. It implements IDocumentListModel, as Document and ItemHeader
 * also do, so all three can be handled by code written against that interface. Every member is an
 * independent auto-property and none is computed from another, so totals such as TotalAmount,
 * VatAmount and PayAmount have to be filled in by whoever builds the row.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity.BusinessModel
{
    public class InvoiceDocumentListModel : IDocumentListModel
    {
        public long DocumentPkId { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentDesc { get; set; }
        public string DocumentType { get; set; }
        public string DocumentStatus { get; set; }
        /// <summary>
        /// Non-nullable, so an unset due date reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DueDate { get; set; }
        /// <summary>
        /// Held as a string, unlike the DateTime DueDate beside it.
        /// </summary>
        public string OverFlowDate { get; set; }
        public long EmployeePkId { get; set; }
        public string EmployeeName { get; set; }
        public long OrganizationPkId { get; set; }
        public string RegistryNumber { get; set; }
        public string CustomerRegistryNumber { get; set; }
        public long CustomerPkId { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// The only nullable key in this class; DocumentPkId, EmployeePkId, OrganizationPkId,
        /// CustomerPkId and ItemPkId read 0 when unset.
        /// </summary>
        public long? BankPkId { get; set; }
        public string BankId { get; set; }
        public string BankName { get; set; }
        public string BankAccountNumber { get; set; }
        public string AccountHolderName { get; set; }
        public string PaymentStatus { get; set; }
        public string CurrencyId { get; set; }
        public decimal VatAmount { get; set; }
        public decimal AmountNonVat { get; set; }
        public decimal TotalAmount { get; set; }
        public string Status { get; set; }
        public long ItemPkId { get; set; }
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public decimal Qty { get; set; }
        public decimal TotalQty { get; set; }
        public decimal TotalVatAmount { get; set; }
        public decimal Price { get; set; }
        public decimal PriceNonVat { get; set; }
        public decimal Amount { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal PayAmount { get; set; }
        public string HasVat { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
