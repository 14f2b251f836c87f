namespace SolmeVik.FENVOTRO.Utils
{
    public static class DecimalExtensions
    {
        public static string ToCurrencyString(this decimal value, int precision = 2)
        {
            return Conversion.ToCurrencyString(value, precision);
        }
    }
}
