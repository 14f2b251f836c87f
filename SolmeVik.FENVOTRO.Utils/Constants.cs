namespace SolmeVik.FENVOTRO.Utils
{
    /// <summary>
    /// These values are const, so calling assemblies copy them at build time; changing one needs
    /// those assemblies rebuilt.
    /// </summary>
    public class LanguageUtils
    {
        /// <summary>The central server that answers connection names and licence requests.</summary>
        public const string AndroidVpnIp = "connect.solmevik.example";

        public const string SystemUserId = "system";
    }

    public class ApplicationConstants
    {
        public const string USERNAME = "LoggedUserId";
    }

    public class MobileSqlite
    {
        public const string DATABASE_NAME = "SolmeVikMobile";
    }

    public class EntityProviderType
    {
        public const string MobileGenericProvider = "MobileGenericProvider";
    }

    public class DbTypeConstant
    {
        public const string SQLSERVER = "SQLSERVER";
    }
}
