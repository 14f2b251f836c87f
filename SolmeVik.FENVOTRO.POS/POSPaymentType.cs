/*
 * Names the payment kinds as shared string values, and Insurance is the only one not written in
 * upper case.
 */
namespace SolmeVik.FENVOTRO.POS
{
    public class POSPaymentType
    {
        public static string BANK = "BANK";
        public static string LOAN = "LOAN";
        public static string EPOSLOYALTY = "EPOSLOYALTY";
        public static string VOUCHER = "VOUCHER";
        public static string CASH = "CASH";
        public static string Insurance = "Insurance";
    }
}
