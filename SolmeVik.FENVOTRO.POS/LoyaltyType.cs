/*
 * Holds the two loyalty kinds, BONUS and DISCOUNT, as shared strings.
 */
namespace SolmeVik.FENVOTRO.POS
{
    public class LoyaltyType
    {
        public static string BONUS = "BONUS";
        public static string DISCOUNT = "DISCOUNT";
    }
}
