/*
 * Describes one payment on a sale, with an optional bank key, card id, payment type, amount and
 * change.
 */
namespace SolmeVik.FENVOTRO.POS.Interfaces
{
    public interface IPOSSalePaymentLine
    {
        long? BankPkId { get; set; }

        string CardId { get; set; }

        string PaymentType { get; set; }

        decimal Amount { get; set; }

        decimal ChangeAmount { get; set; }
    }
}
