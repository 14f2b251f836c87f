using System;
using AndroidHost;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile;
using SolmeVik.HotelMobile.Views;
using SolmeVik.Tests.Server;

namespace SolmeVik.Tests.Hotel
{
    /// <summary>The ERP server stand-in with its own data (the hotel among it), for the Hotel app.</summary>
    public sealed class HotelServerFixture : ErpServerFixture
    {
        public HotelServerFixture() : base(null, "HotelMobile")
        {
        }

        /// <summary>
        /// The app as the reception starts it on the Android stand-in: launched (Splash → Login) and signed in as Login does
        /// (behind the licence check), so that LoginActivity.OnAfterLogin loads the tax settings and opens the main screen
        /// with the home dashboard. The screens' static hand-overs start as in a new process.
        /// </summary>
        public Device StartApp(string user)
        {
            // These statics outlive the previous test's device. Left set, a screen would run an
            // earlier test's hand-over.
            BaseDocumentActivity.LoadDataAction = null;
            BaseInfoListActivity.SetSelectedObjectAction = null;
            BookingDocumentListActivity.IsDirect = true;
            var device = Device.Open(typeof(SplashActivity).Assembly);
            device.Launch();
            // Each user's password is the user name.
            device.Session(user, user);
            return device;
        }
    }
}
