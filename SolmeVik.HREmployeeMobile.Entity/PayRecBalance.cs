/*
 * Pair of receive and pay amounts. No net balance is computed here.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class PayRecBalance
    {
        public decimal ReceiveAmount { get; set; }
        public decimal PayAmount { get; set; }
    }
}
