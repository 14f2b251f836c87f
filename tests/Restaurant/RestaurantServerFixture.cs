using System;
using System.Threading;
using System.Threading.Tasks;
using AndroidHost;
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Entity.Model;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RestaurantPOSMobile;
using SolmeVik.Tests.Server;
using Xunit;

namespace SolmeVik.Tests.Restaurant
{
    /// <summary>The ERP server stand-in with its own data (the restaurant among it), for the Restaurant POS app.</summary>
    public sealed class RestaurantServerFixture : ErpServerFixture
    {
        public RestaurantServerFixture() : base(null, "RestaurantPOSMobile")
        {
            // the list screens' search loops keep a pool thread each
            ThreadPool.GetMinThreads(out var workers, out var ports);
            ThreadPool.SetMinThreads(Math.Max(workers, 64), ports);
        }

        /// <summary>
        /// The app as a waiter starts it on the Android stand-in: launched (Splash → Login), signed in as Login does (behind
        /// the licence check), the main screen opened and the POS data loaded from its menu "Лавлах сэргээх" as
        /// LoginActivity.OnAfterLogin does.
        /// </summary>
        public Device StartApp(string user)
        {
            var device = Device.Open(typeof(MainActivity).Assembly);
            device.Launch();
            device.Session(user, user);
            device.Start(typeof(MainActivity));
            device.Do("item lvMenu 1");
            return device;
        }

        /// <summary>The first value of a query on the server's database (null when none).</summary>
        public object Value(string sql)
        {
            var table = Server.Query(sql);
            return table.Rows.Count == 0 || table.Rows[0][0] is DBNull ? null : table.Rows[0][0];
        }

        /// <summary>Signs in as AuthenticationLogic.Login does (same request, same signed-in state), without its licence check.</summary>
        public async Task SignIn(string userId, string password)
        {
            var request = JsonConvert.SerializeObject(new { ApplicationController.DbConnectionInfo, CurrentUser = new User { Id = userId, Password = password } });
            var response = await new ServiceProxy().PostAsync("", "api/Authentication/Login", request, useGenericAPI: false);
            if (!response.Success)
                throw new Exception(response.Message);

            var userInfo = JsonConvert.DeserializeObject<UserInfoModel>(response.Content);
            ApplicationController.ServerDate = userInfo.ServerDate;
            ServiceProxy.UserInfoKey = userInfo.UserInfoKey;
            ApplicationController.Token = userInfo.Token;
            ApplicationController.CurrentUser = userInfo.User;
            ApplicationController.Menus = userInfo.Menus;
            ApplicationController.Permissions = userInfo.MenuPermissions;
            ApplicationController.Configurations = userInfo.Configurations;
            ApplicationController.Constants = userInfo.Constants;
            ApplicationController.CodeEditConfig = userInfo.CodeEditConfigs;
            ApplicationController.CodeEditProperties = userInfo.CodeEditProperties;
            ApplicationController.AdditionalModel = userInfo.AdditionalModel;
            ApplicationController.DbConnectionInfo.LoggedUserId = userInfo.User.Id;
            ApplicationController.DbConnectionInfo.LoggedUserPkId = userInfo.User.PkId;
            ApplicationController.Greetings = userInfo.Greetings;
        }
    }

    public static class DeviceInput
    {
        /// <summary>Performs the commands as the host does; one the screen refuses (a missing view, a crash) fails the test.</summary>
        public static void Do(this Device device, params string[] commands)
        {
            foreach (var command in commands)
            {
                var screen = device.Send(command);
                Assert.False(screen.StartsWith("! "), command + ": " + screen);
                Assert.Empty(device.TakeErrors());
            }
        }
    }

    [CollectionDefinition("Restaurant")]
    public sealed class RestaurantCollection : ICollectionFixture<RestaurantServerFixture>
    {
    }
}
