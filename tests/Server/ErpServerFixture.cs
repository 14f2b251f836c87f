using System;
using System.IO;
using ErpServer;
using SolmeVik.FENVOTRO.Application;
using Xunit;

namespace SolmeVik.Tests.Server
{
    /// <summary>
    /// Starts the ERP server stand-in in-process on a free loopback port with the tests' own data (Server/data),
    /// sends every call there and sets up the app as a splash screen does (the fresh HOME is TestEnvironment's).
    /// </summary>
    public class ErpServerFixture : IDisposable
    {
        public ErpServerHost Server { get; }

        public ErpServerFixture() : this(Path.Combine(AppContext.BaseDirectory, "Server", "data"), "RetailMobile")
        {
        }

        /// <summary>Another data folder (null: the server's own data) and app.</summary>
        protected ErpServerFixture(string dataDir, string productName)
        {
            // Port 0 lets the system pick a free port, and Server.Port reports it.
            Server = ErpServerHost.Start(0, dataDir);
            // Set before any app call is made, so every call reaches this server.
            Environment.SetEnvironmentVariable("SOLMEVIK_SERVER", "127.0.0.1:" + Server.Port);

            ApplicationController.CurrentApplicationConfig = new ApplicationConfig { ApplicationName = productName, ProductName = productName };
            ApplicationUtils.SetLoginInfo("Тест Трейд ХХК", "TEST", "127.0.0.1", Server.Port, "erpdb", "SolmeVikTest");
        }

        public void Dispose()
        {
            Server.Dispose();
            // Cleared so that nothing run later points at the closed port.
            Environment.SetEnvironmentVariable("SOLMEVIK_SERVER", null);
        }

        /// <summary>The first value of a query on the server's database (null when none).</summary>
        public object Value(string sql)
        {
            var table = Server.Query(sql);
            return table.Rows.Count == 0 || table.Rows[0][0] is DBNull ? null : table.Rows[0][0];
        }
    }

    /// <summary>
    /// One server for the whole collection. xUnit runs its tests one after another, and they share
    /// its data.
    /// </summary>
    [CollectionDefinition("ErpServer")]
    public sealed class ErpServerCollection : ICollectionFixture<ErpServerFixture>
    {
    }
}
