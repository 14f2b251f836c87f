namespace SolmeVik.FENVOTRO.Common.Utils
{
    /// <summary>
    /// The one-letter codes stored in the database, and the names of the server's controllers.
    /// </summary>
    public class Chr
    {
        public const string DEFAULT = "Default";
        public const string ACCOUNT = "Account";
        public const string REQUEST = "Request";
        public const string GENERIC = "genericbr";
        public const string SALE = "Sale";
        public const string MICRO_POS = "MicroPOS";
        public const string INVENTORY = "Inventory";
        public const string RESTAURANT = "Restaurant";
        public const string RESTAURANT_POS = "RestaurantPOS";
        public const string RETAIL = "Retail";
        public const string RETAIL_POS = "RetailPOS";
        public const string ACCOUNTING = "Accounting";
        public const string TIME_ATTENDANCE = "TimeAttendance";

        /// <summary>
        /// Row states A, M, D, U and flags Y, N; these are compared as strings, so case matters.
        /// </summary>
        public const string ADDED = "A";
        public const string MODIFIED = "M";
        public const string DELETED = "D";
        public const string UNCHANGED = "U";
        public const string YES = "Y";
        public const string NO = "N";

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        public static string Get(string value)
        {
            return value;
        }
    }
}
