using System;
using AndroidHost;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.HREmployeeMobile;
using SolmeVik.Tests.Server;

namespace SolmeVik.Tests.HR
{
    /// <summary>The ERP server stand-in with its own data (the HR company among it), for the HR Employee app.</summary>
    public sealed class HRServerFixture : ErpServerFixture
    {
        public HRServerFixture() : base(null, "HREmployeeMobile")
        {
        }

        /// <summary>The app launched (Splash → Login), its login screen showing.</summary>
        public Device Launch()
        {
            // Each call opens a new device on the app's assembly.
            var device = Device.Open(typeof(SplashActivity).Assembly);
            device.Launch();
            // the app's start takes the first connection stored on the device (an earlier test's server): this server's
            // again, as the app builds its file addresses from it
            ApplicationUtils.SetLoginInfo("Тест Трейд ХХК", "TEST", "127.0.0.1", Server.Port, "erpdb", "SolmeVikTest");
            return device;
        }

        /// <summary>
        /// The app as an employee (user: Сараа, employee 2) or a director (admin: Бат, employee 1) starts it: launched and
        /// signed in as Login does (behind the licence check), so that OnAfterLogin opens the main screen.
        /// </summary>
        public Device StartApp(string user)
        {
            // Every call launches the app afresh. A test that calls this twice switches users on a
            // new launch.
            var device = Launch();
            device.Session(user, user);
            return device;
        }
    }
}
