/*
 * Shared VAT flag, amount and quantity members of a line; ItemLine implements it.
 */
namespace SolmeVik.InvoiceMobile.Entity
{
    public interface IItemLine
    {
        string HasVat { get; set; }
        decimal Amount { get; set;}
        decimal AmountNonVat { get; set;}
        decimal VatAmount { get; set;}
        decimal Qty { get; set;}
    }
}
