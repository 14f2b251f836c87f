/*
 * Declares one sale line: key, barcode, item ids and names, measure, quantity, base prices with
 * and without VAT, price, amounts, pay amount, VAT and city tax. No relation between price,
 * quantity and amount is enforced.
 */
namespace  SolmeVik.FENVOTRO.POS.Interfaces
{
    public interface IPOSSaleLine
    {
        long PkId { get; set; }

        string VatpsCategoryId { get; set; }

        string Barcode { get; set; }

        string ItemId { get; set; }

        string ItemName { get; set; }

        string ItemPrintName { get; set; }

        string Measure { get; set; }

        /// <summary>
        /// HasVat and HasBonus are string flags, so their allowed values are not set by this
        /// contract.
        /// </summary>
        string HasVat { get; set; }

        decimal Qty { get; set; }

        decimal BasePriceNonVat { get; set; }

        decimal BasePrice { get; set; }

        decimal Price { get; set; }

        decimal Amount { get; set; }

        decimal AmountNonVat { get; set; }

        decimal PayAmount { get; set; }

        decimal VatAmount { get; set; }

        decimal CityTaxAmount { get; set; }

        string HasBonus { get; set; }
    }
}
