/*
 * Carries a sale document's header through the IPOSSaleHeader interface: its identifiers, tax
 * customer fields, store and table names, amount totals, creator and date. Every member is an
 * auto-property with no logic, so any link between the amounts depends on whoever fills the
 * object.
 */
using System;
using SolmeVik.FENVOTRO.POS.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Utils;

namespace SolmeVik.FENVOTRO.POS.Model
{
    public class POSSaleHeader: IPOSSaleHeader
    {
        public string DocumentDesc { get; set; }
        public long DocumentPkId { get; set; }
        public string TaxBillNo { get; set; }
        public string TaxCustomerType { get; set; }
        public string TaxCustomerId { get; set; }
        public string TaxCustomerName { get; set; }
        public string CustomerName { get; set; }
        public string StoreName { get; set; }
        public string TableName { get; set; }
        public string DocumentNumber { get; set; }
        /// <summary>
        /// TotalPayAmount, TotalAmount and the two discount fields are set separately, and nothing
        /// here derives one from another.
        /// </summary>
        public decimal TotalPayAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal VatAmount { get; set; }
        public decimal CityTaxAmount { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        public string CreatedBy { get; set; }
        public DateTime DocumentDate { get; set; }
        public decimal BankAmount { get; set; }
    }
}
