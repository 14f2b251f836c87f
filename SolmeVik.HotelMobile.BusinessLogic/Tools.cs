namespace SolmeVik.HotelMobile.BusinessLogic
{
    public class Tools
    {
        public static string AmountToText(decimal value)
        {
            // Groups thousands and keeps at most two decimals with trailing zeros dropped, so
            // 1234567.5 gives "1,234,567.5" and 0 gives "0".
            return string.Format("{0:##,##0.##}", value);
        }
    }
}
