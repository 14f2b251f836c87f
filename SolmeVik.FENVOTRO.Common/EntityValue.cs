/*
 * Shared yes/no strings from Chr.Get and integer zero and one; the abstract class only serves its
 * statics.
 */
using SolmeVik.FENVOTRO.Common.Utils;

namespace SolmeVik.FENVOTRO.Common
{
    public abstract class EntityValue
    {
        public static string YES = Chr.Get(Chr.YES);
        public static string NO = Chr.Get(Chr.NO);
        public static int ZERO = 0;
        public static int ONE = 1;
    }
}
