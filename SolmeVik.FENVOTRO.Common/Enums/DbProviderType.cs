/*
 * Names four database providers, with default values 0 to 3 in declared order.
 */
namespace SolmeVik.FENVOTRO.Common.Enums
{
    public enum DbProviderType
    {
        ORACLE,
        SQLSERVER,
        MYSQL,
        SQLITE
    }
}
