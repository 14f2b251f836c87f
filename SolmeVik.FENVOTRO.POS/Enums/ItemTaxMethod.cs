/*
 * Exposes three tax-method labels as static strings, each holding its own field name.
 */
namespace SolmeVik.FENVOTRO.POS.Enums
{
    public class ItemTaxMethod
    {
        public static string WITHCITYTAX = "WITHCITYTAX";
        
        public static string WITHVAT = "WITHVAT";
        
        public static string NOTVAT = "NOTVAT";
    }
}
