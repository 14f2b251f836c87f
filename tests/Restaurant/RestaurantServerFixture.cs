using System;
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

    [CollectionDefinition("Restaurant")]
    public sealed class RestaurantCollection : ICollectionFixture<RestaurantServerFixture>
    {
    }
}
