/*
 * Extends the sale header and sale line contracts with more fields, so any implementer of
 * ISaleHeader or ISaleLine must also provide every member of its base interface.
 */
namespace SolmeVik.FENVOTRO.POS.Interfaces
{
    /// <summary>
    /// Adds base, cash, loan and voucher amounts, VAT and non-VAT totals, card, item and voucher
    /// discount totals, bonus totals, and item quantity and count. TotalItemCount is a decimal,
    /// just like TotalItemQty.
    /// </summary>
    public interface ISaleHeader : IPOSSaleHeader
    {
        decimal TotalBaseAmount { get; set; }

        decimal CashAmount { get; set; }

        decimal LoanAmount { get; set; }

        decimal VoucherAmount { get; set; }

        decimal TotalAmountNonVat { get; set; }

        decimal TotalAmountVat { get; set; }

        decimal TotalCardDiscount { get; set; }

        decimal TotalItemDiscount { get; set; }

        decimal TotalVoucherDiscount { get; set; }

        decimal TotalCardAddedBonus { get; set; }

        decimal TotalCardUserBonus { get; set; }

        decimal TotalItemAddedBonus { get; set; }

        decimal TotalItemUsedBonus { get; set; }

        decimal TotalItemQty { get; set; }

        decimal TotalItemCount { get; set; }
    }

    /// <summary>
    /// Adds per-line free quantity, discount percent, a city tax flag, separate card, item, other
    /// and voucher discounts, card and item bonuses, and base, VAT, whole price and promotion
    /// values.
    /// </summary>
    public interface ISaleLine : IPOSSaleLine
    {
        decimal FreeQty { get; set; }

        decimal DiscountPercent { get; set; }

        string HasCityTax { get; set; }

        decimal CardDiscount { get; set; }

        decimal ItemDiscount { get; set; }

        decimal OtherDiscount { get; set; }

        decimal VoucherDiscount { get; set; }

        decimal CardAddedBonus { get; set; }

        decimal CardUsedBonus { get; set; }

        decimal ItemAddedBonus { get; set; }

        decimal ItemUsedBonus { get; set; }

        decimal DiscountAmount { get; set; }

        decimal BaseAmount { get; set; }

        decimal AmountVat { get; set; }

        decimal UsedVoucher { get; set; }

        /// <summary>
        /// IsUseDiscount is a string flag, so its allowed values are not fixed here.
        /// </summary>
        string IsUseDiscount { get; set; }

        decimal WholePrice { get; set; }

        decimal PromotionAmount { get; set; }
    }
}
