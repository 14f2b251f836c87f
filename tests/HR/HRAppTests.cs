using System;
using System.Linq;
using Android.Widget;
using AndroidHost;

namespace SolmeVik.Tests.HR
{
    /// <summary>What the HR app's test classes share: a server of their own, the app on it, and the screen's texts.</summary>
    public abstract class HRAppTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh server and data.
        /// Dispose closes the device before the server.
        /// </summary>
        protected readonly HRServerFixture server = new HRServerFixture();
        protected Device device;

        public virtual void Dispose()
        {
            device?.Dispose();
            server.Dispose();
        }

        /// <summary>The app started anew as the user (see HRServerFixture.StartApp), then the commands.</summary>
        protected void StartApp(string user, params string[] commands)
        {
            // Any earlier device is closed first, so one test can switch users.
            device?.Dispose();
            device = server.StartApp(user);
            device.Do(commands);
        }

        /// <summary>
        /// Opens the screen at the given row of the sub menu whose Home tile is named so (the tiles a user sees depend on
        /// his rights).
        /// </summary>
        protected void Open(string tile, int screen)
        {
            // The tile is found by name because its position depends on the user's rights; First
            // throws if the user has no such tile.
            var index = Enumerable.Range(0, device.Find<AdapterView>("sgvMenu").Count).First(i => Text("sgvMenu/" + i + "/txtMenuName") == tile);
            device.Do("item sgvMenu " + index, "item gridControl " + screen);
        }

        protected string Text(string target) => device.Find<TextView>(target).Text;

        protected string[] Rows(string target, string child) =>
            Enumerable.Range(0, device.Find<AdapterView>(target).Count).Select(i => Text(target + "/" + i + "/" + child)).ToArray();

        /// <summary>
        /// The picker opens from the target's first child and is closed with OK.
        /// </summary>
        protected void PickDate(string target, DateTime date) =>
            device.Do("tap " + target + "/0", "type DatePicker " + date.ToString("yyyy-MM-dd"), "button OK");
    }
}
