/*
 * Display row for an issued invoice on BaseEntity that holds customer, bank, bank account and
 * employee as text instead of keys, along with a Url, payment and overflow dates, amount and
 * quantity. Item is typed decimal here.
 */
using System;
using SolmeVik.FENVOTRO.Common;
namespace SolmeVik.InvoiceMobile.Entity
{
    public class IssuedInvoiceView : BaseEntity
    {
        public string Url { get; set; }
        public DateTime PaymentDate { get; set; } 
        public DateTime OverFlowDay { get; set; } 
        public string Customer { get; set; } 
        public long? CustomerPkId { get; set; }
        public decimal Amount  { get; set; }
        public decimal Qty  { get; set; }
        public decimal Item  { get; set; }
        public string Bank  { get; set; }
        public string BankAccount  { get; set; }
        public string Employee  { get; set; }
    }
}
