/*
 * Short string codes naming permission kinds, shared as static fields on an abstract class so
 * callers use them without an instance and compare them as plain text.
 */
namespace SolmeVik.FENVOTRO.Common
{
    public abstract class PermissionValue
    {
        public static string NEW = "N";
        public static string COPY = "C";
        public static string EDIT = "E";
        public static string DELETE = "D";
        public static string PRINT = "P";
        public static string PREVIEW = "PV";
        public static string VIEW = "V";
        public static string SAVE = "S";
        public static string IMPORT = "I";
        public static string EXPORT = "EX";
        public static string NAVIGATION = "NAV";
        public static string SAVE_OTHER = "SO";
    }
}
