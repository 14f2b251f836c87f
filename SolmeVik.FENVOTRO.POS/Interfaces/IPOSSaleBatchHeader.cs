/*
 * Declares a sale batch header with a key, a VAT flag, an optional taxpayer key and tax bill date,
 * totals for amount, VAT, city tax and item quantity, and string tax and internal ids.
 */
using System;

namespace SolmeVik.FENVOTRO.POS.Interfaces
{
    public interface IPOSSaleBatchHeader
    {
        long PkId { get; set; }

        /// <summary>
        /// HasVat is a string rather than a bool, so its allowed values are not fixed here.
        /// </summary>
        string HasVat { get; set; }

        long? TaxPayerPkId { get; set; }

        string TaxBillNo { get; set; }

        DateTime? TaxBillDate { get; set; }

        decimal TotalAmount { get; set; }

        decimal VatAmount { get; set; }

        decimal CityTaxAmount { get; set; }

        decimal TotalItemQty { get; set; }

        string TaxPayerTaxId { get; set; }

        string InternalId { get; set; }

        string TaxStatus { get; set; }
    }
}
