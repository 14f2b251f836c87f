/*
 * Exposes a sale's displayed totals: total, pay, discount, city tax, VAT and voucher amounts.
 */
namespace SolmeVik.FENVOTRO.POS.Interfaces
{
    public interface IPOSSaleView
    {
        decimal TotalAmount { get; set; }

        decimal PayAmount { get; set; }

        decimal DiscountAmount { get; set; }

        decimal CityTaxAmount { get; set; }

        decimal VatAmount { get; set; }

        decimal VoucherAmount { get; set; }
    }
}
