using System.Collections.Generic;
using System.Threading.Tasks;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Entity.Model;
using SolmeVik.FENVOTRO.Utils;
using Xunit;

namespace SolmeVik.Tests.Framework
{
    public class LocalConfigTests
    {
        [Fact]
        public async Task SavedConnectionsAreKeptAndTheSelectedOneIsLoaded()
        {
            // The app is started before any connection call, and DbConnectionInfo.SystemName takes
            // its ApplicationName.
            await ApplicationController.StartApplicationAsync(new ApplicationConfig { ApplicationName = "RestaurantPOSMobile", ProductName = "RestaurantPOSMobile" }, new Dictionary<string, System.Type>());
            var logic = new AuthenticationLogic();

            await logic.SaveLoginInfo(new CompanyConnectionInfo { Id = "main", Name = "Төв", CompanyName = "Нийслэл ресторан", AppServer = "10.0.0.1", AppPort = 8080, DbServer = "db1", DbName = "POS1" });
            await logic.SaveLoginInfo(new CompanyConnectionInfo { Id = "branch", Name = "Салбар", CompanyName = "Нийслэл ресторан", AppServer = "10.0.0.2", AppPort = 9090, DbServer = "db2", DbName = "POS2" });
            // SelectedLogin decides which saved connection LoadLoginInfo applies: its name, app
            // server, port and database become the current ones.
            ApplicationUtils.SaveLocalConfig("SelectedLogin", "branch");
            await ApplicationUtils.LoadLoginInfo();

            Assert.Equal("branch", ApplicationUtils.GetLocalConfig("SelectedLogin"));
            Assert.Equal(2, (await logic.GetLoginInfos()).Count);
            Assert.Equal("Салбар", ApplicationController.CurrentConnectionInfo.ConnectionName);
            Assert.Equal("10.0.0.2", ProxyConfiguration.DefaultServiceIPAddress);
            Assert.Equal(9090, ProxyConfiguration.SERVICE_HTTP_PORT);
            Assert.Equal("POS2", ApplicationController.DbConnectionInfo.Database);
            Assert.Equal("RestaurantPOSMobile", ApplicationController.DbConnectionInfo.SystemName);

            // Deleting the selected connection falls back to the one left.
            await logic.DelLoginInfo("branch");

            Assert.Equal("Төв", ApplicationController.CurrentConnectionInfo.ConnectionName);
            // the apps' tests that follow find no saved connection
            await logic.DelLoginInfo("main");
        }
    }
}
