using Android.Widget;
using SolmeVik.FENVOTRO.Application;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>Job 6: the connection profiles of the login screen.</summary>
    public class ConnectionTests : IClassFixture<DroidFixture>
    {
        private readonly DroidFixture fixture;

        public ConnectionTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void AConnectionIsAddedByItsNamePickedAndDeleted()
        {
            using var device = fixture.Open();
            device.Launch();

            // the connections saved before (other apps' runs on this device) come first
            device.Input("tap btnConnectionInfo");
            // Saved profiles stay from earlier runs, so the new profile's row index is the current
            // count, not zero.
            int row = device.Find<ListView>("lvConnectionList").Count;
            device.Input("tap btnAdd");
            device.Input("type txtConnectionName DEMO");
            // Search fills the company, server and database from the server by the connection name
            // alone.
            var found = device.Input("tap btnSearch");
            Assert.Contains("SmartEditText #txtConnectionCompanyName \"Солмевик ХХК\"", found);
            Assert.Contains("SmartEditText #txtAppServer \"127.0.0.1:" + fixture.Server.Port + "\"", found);
            Assert.Contains("SmartEditText #txtDbName \"SolmeVikDemo\"", found);

            var list = device.Input("tap btnAdd");
            // The row shows the name and the company joined by a dash.
            Assert.Contains("[" + row + "] llConnection · txtConnectionName \"DEMO-Солмевик ХХК\"", list);

            // Picking the row applies the profile to the static connection infos, which the next
            // assertions read.
            var login = device.Input("tap lvConnectionList/" + row + "/txtConnectionName");
            Assert.Contains("TextView #txtCompanyName \"Солмевик ХХК\"", login);
            Assert.DoesNotContain("-- dialog", login);
            Assert.Equal("SolmeVikDemo", ApplicationController.DbConnectionInfo.Database);
            Assert.Equal("DEMO", ApplicationController.CurrentConnectionInfo.ConnectionName);

            device.Input("tap btnConnectionInfo");
            // Deleting it keeps the row count the same for later tests.
            Assert.DoesNotContain("DEMO-Солмевик ХХК", device.Input("tap lvConnectionList/" + row + "/btnDelete"));
        }

        [Fact]
        public void AnUnknownConnectionNameIsNotFound()
        {
            using var device = fixture.Open();
            device.Launch();
            device.Input("tap btnConnectionInfo");
            device.Input("tap btnAdd");
            device.Input("type txtConnectionName NOWHERE");

            var screen = device.Input("tap btnSearch");

            Assert.Contains("toast: Тохиргооны мэдээлэл олдохгүй байна.", screen);
            // A failed search leaves the company field empty, so only its hint shows.
            Assert.Contains("SmartEditText #txtConnectionCompanyName hint=", screen);
        }

        [Fact]
        public void AnAppServerWrittenWithItsSchemeIsSaved()
        {
            using var device = fixture.Open();
            device.Launch();
            device.Input("tap btnConnectionInfo");
            int row = device.Find<ListView>("lvConnectionList").Count;
            device.Input("tap btnAdd");
            device.Input("type txtConnectionName WEB");
            device.Input("type txtConnectionCompanyName Солмевик ХХК");
            // The server is typed with an http scheme, not as bare host:port.
            device.Input("type txtAppServer http://127.0.0.1:" + fixture.Server.Port);

            var list = device.Input("tap btnAdd");

            Assert.Contains("[" + row + "] llConnection · txtConnectionName \"WEB-Солмевик ХХК\"", list);
            // Removed so later tests count the same saved rows.
            device.Input("tap lvConnectionList/" + row + "/btnDelete");
        }
    }
}
