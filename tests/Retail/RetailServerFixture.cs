using System;
using System.IO;
using Android.App;
using Android.Preferences;
using AndroidHost;
using SolmeVik.Droid.UI;
using SolmeVik.RetailMobile;
using SolmeVik.Tests.Server;

namespace SolmeVik.Tests.Retail
{
    /// <summary>
    /// The ERP server stand-in with its own data (the shop among it), for the Retail app: a fresh server for each test.
    /// </summary>
    public sealed class RetailServerFixture : ErpServerFixture
    {
        /// <summary>
        /// A null data folder makes the server use its own data, which holds the shop, instead of
        /// the tests' Server/data.
        /// </summary>
        public RetailServerFixture() : base(null, "RetailMobile")
        {
        }

        /// <summary>
        /// The app as a cashier starts it on the Android stand-in: launched (Splash → Login) and signed in as Login does
        /// (behind the licence check), so that MainActivity loads the POS data. Configured: the main store's POS and bill
        /// design are chosen, as the configuration screen keeps them. Fresh: the app's files of an earlier start (its
        /// preferences, the POS data cache, the local database) are gone. No user: left at the login screen.
        /// </summary>
        public Device StartApp(string user = "admin", bool configured = true, bool fresh = true)
        {
            // a fresh app: no list is in a lookup's choosing mode, no lookup was just opened
            BaseInfoListActivity.SetSelectedObjectAction = null;
            BaseInfoListActivity.SetSelectedObjectListAction = null;
            // These are static and outlive any Device, so without this reset a test would inherit
            // a lookup state left by the previous one.
            CodeEdit.LastCodeEditShowList = DateTime.MinValue;
            var device = Device.Open(typeof(MainActivity).Assembly);
            if (fresh)
            {
                var documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // File.Delete does not throw when the file is absent, so a first start needs no
                // check.
                File.Delete(Path.Combine(documents, "infodata.xml"));
                File.Delete(Path.Combine(documents, "smartretailnew.db"));
                // Android applies an editor's Clear before its puts, whatever the call order, so
                // the three ids below survive it.
                var preferences = PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().Clear();
                if (configured)
                    preferences.PutLong("StorePkId", 1).PutLong("POSPkId", 31).PutLong("SaleBillDesignPkId", 1);
                // Commit writes synchronously, so the preferences are on disk before Launch reads
                // them.
                preferences.Commit();
            }
            // Files and preferences are reset before launching, so the starting app never sees the
            // earlier ones.
            device.Launch();
            if (user != null)
                device.Session(user, user);
            return device;
        }

        /// <summary>The first row of a query, its values joined by spaces.</summary>
        public string Row(string sql) => string.Join(" ", Server.Query(sql).Rows[0].ItemArray);
    }
}
