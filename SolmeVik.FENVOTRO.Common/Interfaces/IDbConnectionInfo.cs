/*
 * Describes a database connection: provider, server, database, user and system name, all settable.
 */
using SolmeVik.FENVOTRO.Common.Enums;

namespace SolmeVik.FENVOTRO.Common.Interfaces
{
    public interface IDbConnectionInfo
    {
        DbProviderType ProviderType { get; set; }
        string Server { get; set; }
        string Database { get; set; }
        string User { get; set; }
        string SystemName { get; set; }
    }
}
