/*
 * Header of a received invoice with the same members as IssuedInvoiceHeader: due date,
 * organization, customer, employee and bank-account keys, payment status, currency and stored
 * totals. The keys are non-nullable and read 0 when unset.
 */
using System;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.InvoiceMobile.Entity
{
    public class ReceivedInvoiceHeader : BaseDocumentEntity, IStatusable
    {
        public DateTime DueDate { get; set; }
        public long OrganizationPkId { get; set; }
        public long CustomerPkId { get; set; }
        public long EmployeePkId { get; set; }
        public long BankAccountPkId { get; set; }
        public string BankAccountNumber { get; set; }
        public string PaymentStatus { get; set; }
        public string CurrencyId { get; set; }
        public decimal VatAmount { get; set; }
        public decimal AmountNonVat { get; set; }
        public decimal TotalAmount { get; set; }
        public string Status { get; set; }
    }
}
