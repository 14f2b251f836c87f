using System;
using AndroidHost;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile;
using SolmeVik.Tests.Server;

namespace SolmeVik.Tests.Invoice
{
    /// <summary>The ERP server stand-in with its own data (the two invoicing organizations among it), for the Invoice app.</summary>
    public sealed class InvoiceServerFixture : ErpServerFixture
    {
        public InvoiceServerFixture() : base(null, "InvoiceMobile")
        {
        }

        /// <summary>
        /// The app as its user starts it on the Android stand-in: launched (Splash → Login), and signed in as Login does
        /// (behind the licence check) when a user is given, so that LoginActivity.OnAfterLogin keeps the organization and
        /// opens the main screen with the home dashboard. The screens' static hand-overs start empty, as in a new process.
        /// </summary>
        public Device StartApp(string user, string password = null)
        {
            // These static hand-overs outlive a device in the same process. They are cleared so
            // that a handler set by an earlier test never fires on the new screens.
            BaseDocumentActivity.LoadDataAction = null;
            BaseInfoListActivity.SetSelectedObjectAction = null;
            InvoiceActivity.LoadDataAction = null;
            var device = Device.Open(typeof(SplashActivity).Assembly);
            device.Launch();
            if (user != null)
                device.Session(user, password ?? user);
            return device;
        }
    }
}
