using System;
using System.Threading;
using AndroidHost;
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
