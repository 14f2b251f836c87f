/*
 * Holds one payment on a sale as settable properties; BankPkId is nullable, so a payment may carry
 * no bank key.
 */
using SolmeVik.FENVOTRO.POS.Interfaces;

namespace SolmeVik.FENVOTRO.POS.Model
{
    public class POSSalePaymentLine : IPOSSalePaymentLine
    {
        public long? BankPkId { get; set; }

        public string CardId { get; set; }
        
        public string PaymentType { get; set; }
        
        public decimal Amount { get; set; }
        
        public decimal ChangeAmount { get; set; }
    }
}
