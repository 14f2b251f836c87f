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
        /// The app as a waiter starts it on the Android stand-in: launched (Splash → Login) and signed in as Login does (behind
        /// the licence check), so that LoginActivity.OnAfterLogin loads the POS data and opens the main screen.
        /// </summary>
        public Device StartApp(string user)
        {
            var device = Device.Open(typeof(MainActivity).Assembly);
            device.Launch();
            // The password is the user name, as the server's default users are set up that way.
            device.Session(user, user);
            return device;
        }
    }

    /// <summary>
    /// xUnit builds one RestaurantServerFixture for the whole "Restaurant" collection, so its test
    /// classes share one server and its data.
    /// </summary>
    [CollectionDefinition("Restaurant")]
    public sealed class RestaurantCollection : ICollectionFixture<RestaurantServerFixture>
    {
    }
}
