/*
 * Declares a sale header with document text, number, key and date, customer, store and table
 * names, tax customer fields, and pay, total, bank, VAT, city tax and discount amounts. Each
 * property is settable, so nothing here keeps the totals consistent with one another.
 */
using System;

namespace SolmeVik.FENVOTRO.POS.Interfaces
{
    public interface IPOSSaleHeader
    {
        string DocumentDesc { get; set; }

        string TaxBillNo { get; set; }

        string TaxCustomerType { get; set; }

        string TaxCustomerId { get; set; }

        string TaxCustomerName { get; set; }

        string CustomerName { get; set; }

        string StoreName { get; set; }

        string TableName { get; set; }

        string DocumentNumber { get; set; }

        decimal TotalPayAmount { get; set; }

        decimal TotalAmount { get; set; }

        decimal BankAmount { get; set; }

        decimal VatAmount { get; set; }

        decimal CityTaxAmount { get; set; }

        decimal TotalDiscountAmount { get; set; }

        string CreatedBy { get; set; }

        /// <summary>
        /// DocumentDate is a non-nullable DateTime, unlike TaxBillDate in the batch header.
        /// </summary>
        DateTime DocumentDate { get; set; }

        long DocumentPkId { get; set; }
    }
}
