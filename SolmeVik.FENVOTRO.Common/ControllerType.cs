/*
 * Holds the controller category names as static strings, each produced by Chr.Get from the
 * matching Chr constant when the class is first used.
 */
using SolmeVik.FENVOTRO.Common.Utils;

namespace SolmeVik.FENVOTRO.Common
{
    public class ControllerType
    {
        /// <summary>
        /// These are computed static fields rather than const, so they cannot be used as switch
        /// case labels or attribute arguments; compare against them with string equality instead.
        /// </summary>
        public static string Default = Chr.Get(Chr.DEFAULT);
        public static string Account = Chr.Get(Chr.ACCOUNT);
        public static string Request = Chr.Get(Chr.REQUEST);
        public static string Generic = Chr.Get(Chr.GENERIC);
        public static string Sale = Chr.Get(Chr.SALE);
        public static string MicroPOS = Chr.Get(Chr.MICRO_POS);
        public static string Inventory = Chr.Get(Chr.INVENTORY);
        public static string Restaurant = Chr.Get(Chr.RESTAURANT);
        public static string RestaurantPOS = Chr.Get(Chr.RESTAURANT_POS);
        public static string Retail = Chr.Get(Chr.RETAIL);
        public static string RetailPOS = Chr.Get(Chr.RETAIL_POS);
        public static string Accounting = Chr.Get(Chr.ACCOUNTING);
        public static string TimeAttendance = Chr.Get(Chr.TIME_ATTENDANCE);
    }
}
