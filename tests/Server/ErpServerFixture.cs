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
    public sealed class ErpServerFixture : IDisposable
    {
        public ErpServerHost Server { get; }

        public ErpServerFixture()
        {
            Server = ErpServerHost.Start(0, Path.Combine(AppContext.BaseDirectory, "Server", "data"));
            Environment.SetEnvironmentVariable("SOLMEVIK_SERVER", "127.0.0.1:" + Server.Port);

            ApplicationController.CurrentApplicationConfig = new ApplicationConfig { ApplicationName = "RetailMobile", ProductName = "RetailMobile" };
            ApplicationUtils.SetLoginInfo("Тест Трейд ХХК", "TEST", "127.0.0.1", Server.Port, "erpdb", "SolmeVikTest");
        }

        public void Dispose()
        {
            Server.Dispose();
            Environment.SetEnvironmentVariable("SOLMEVIK_SERVER", null);
        }
    }

    [CollectionDefinition("ErpServer")]
    public sealed class ErpServerCollection : ICollectionFixture<ErpServerFixture>
    {
    }
}
