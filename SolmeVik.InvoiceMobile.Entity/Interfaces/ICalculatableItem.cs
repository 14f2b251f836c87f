/*
 * Lists the price, quantity, VAT and discount values an item has to expose for calculation. It
 * only carries the values and holds no formula, so callers compute them and write them back.
 */
namespace SolmeVik.InvoiceMobile.Entity.Interfaces
{
    public interface ICalculatableItem
    {
        string HasVat { get; set; }
        decimal Qty { get; set; } 
        decimal BasePrice { get; set; } 
        decimal Price { get; set; }
        decimal PriceNonVat { get; set; }
        decimal Amount { get; set; }
        decimal AmountNonVat { get; set; }
        decimal VatAmount { get; set; }
        decimal DiscountPercent { get; set; }
        decimal DiscountAmount { get; set; }
    }
}
