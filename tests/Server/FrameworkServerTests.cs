using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Model;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using Xunit;

namespace SolmeVik.Tests.Server
{
    /// <summary>The framework's own calls (017) against the server stand-in.</summary>
    [Collection("ErpServer")]
    public class FrameworkServerTests
    {
        private readonly ErpServerFixture fixture;

        public FrameworkServerTests(ErpServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// These nested entities stand in for the document's tables. The name SaleLine is the one
        /// asked for in entityTypeNames below.
        /// </summary>
        public class Document : BaseAuditableEntity
        {
            public DateTime DocumentDate { get; set; }
            public string DocumentNumber { get; set; }
            public string DocumentType { get; set; }
            public string Status { get; set; }
        }

        public class SaleLine : BaseAuditableEntity
        {
            public long DocumentPkId { get; set; }
            public string ItemName { get; set; }
            public decimal Qty { get; set; }
            public decimal Price { get; set; }
            public string Status { get; set; }
        }

        [Fact]
        public async Task GetAllFiltersAndOrdersWithTheAppsSqlServerCriteria()
        {
            // The criteria are SQL Server syntax (N'' literals, ISNULL). Ordering by ViewOrder
            // DESC puts Report before Sale.
            var menus = await new GenericBusinessLogic().GetAll<Menu>("SystemName = N'RetailMobile' AND ISNULL(ParentPkId, 0) = 0", "ViewOrder DESC");

            Assert.Equal(new[] { "Report", "Sale" }, menus.Select(m => m.Id));
        }

        [Fact]
        public async Task InsertUpdateDeleteRoundTrip()
        {
            var logic = new GenericBusinessLogic();
            // The server is shared by the collection, so the row is deleted at the end to leave
            // Constant as the other tests expect it.
            var constant = new Constant { PkId = 50, Id = "Card", Name = "Карт", Type = "PaymentType", Value = "K" };

            await logic.Insert("Constant", constant);
            constant.Name = "Картаар";
            await logic.Update("Constant", constant);
            // Read directly from the server's database, not through the logic under test.
            Assert.Equal("Картаар", fixture.Server.Query("SELECT Name FROM Constant WHERE PkId = 50").Rows[0]["Name"]);

            await logic.Delete("Constant", 50);
            Assert.Equal(0, fixture.Server.Query("SELECT * FROM Constant WHERE PkId = 50").Rows.Count);
        }

        [Fact]
        public async Task NamedQueryBindsItsParametersAndAnswersADataSet()
        {
            var dataSet = await new GenericBusinessLogic().Query("GetUserMenuPermissions",
                new FENVOTRODbParameter { Name = "userId", Value = "cashier", TypeName = "String" },
                new FENVOTRODbParameter { Name = "systemName", Value = "RetailMobile", TypeName = "String" });

            // Unnamed result sets are named Table, Table1, … in the order they come back.
            var menus = dataSet.Tables["Table"].Rows.Cast<System.Data.DataRow>().Select(r => r["Id"] + ":" + r["PermissionCount"]);
            Assert.Equal(new[] { "Sale:1", "SaleReport:1" }, menus);
            Assert.Equal("Saraa Bold", dataSet.Tables["Table1"].Rows[0]["Name"]);
        }

        [Fact]
        public async Task SavedDocumentIsReadBack()
        {
            var set = new GenericObjectSet();
            set.Set(new Document { PkId = 7001, DocumentDate = new DateTime(2024, 5, 3), DocumentNumber = "S-0001", DocumentType = "Sale", Status = EntityStatus.ADDED });
            set.Set(new List<SaleLine>
            {
                new SaleLine { PkId = 1, DocumentPkId = 7001, ItemName = "Талх", Qty = 2, Price = 1500, Status = EntityStatus.ADDED },
                new SaleLine { PkId = 2, DocumentPkId = 7001, ItemName = "Сүү", Qty = 1.5m, Price = 3200.5m, Status = EntityStatus.ADDED }
            });
            // The document is set first and its lines second. The answer is read back in that
            // order: Get(0) and Get(1).
            await new GenericBusinessLogic().Save(set);

            // Built by hand with the current connection info, as the logic would send it.
            var request = JsonConvert.SerializeObject(new { connInfo = ApplicationController.DbConnectionInfo, pkId = 7001, entityTypeNames = new[] { "SaleLine" } });
            var response = await new ServiceProxy().PostAsync("Document", "GetDocument", request);
            var document = JsonConvert.DeserializeObject<GenericObjectSet>(response.Content);

            // The set is deserialised without types, so its parts are JSON tokens. Appending ""
            // turns the document into JSON text.
            Assert.Equal("S-0001", JsonConvert.DeserializeObject<Document>(document.Get(0) + "").DocumentNumber);
            var lines = ((JArray)document.Get(1)).ToObject<List<SaleLine>>();
            // 1.5 and 3200.5 show that fractions survive the JSON round trip.
            Assert.Equal(new[] { 2m, 1.5m }, lines.Select(l => l.Qty));
            Assert.Equal(3200.5m, lines[1].Price);
        }

        [Fact]
        public async Task LoginFillsTheSignedInState()
        {
            await new AuthenticationLogic().Login(new User { Id = "cashier", Password = "1234" });

            Assert.Equal("Saraa Bold", ApplicationController.CurrentUser.Name);
            Assert.Equal((long?)2, ApplicationController.DbConnectionInfo.LoggedUserPkId);
            // This order differs from GetAll's ViewOrder DESC above.
            Assert.Equal(new[] { "Sale", "Report", "SaleReport" }, ApplicationController.Menus.Select(m => m.Id));
            // The cashier may add (N) on menu 1 but has no delete (D) permission anywhere.
            Assert.Contains(ApplicationController.Permissions, p => p.MenuPkId == 1 && p.Permission == "N");
            Assert.DoesNotContain(ApplicationController.Permissions, p => p.Permission == "D");
            Assert.Equal(new[] { "VatPercent" }, ApplicationController.Configurations.Select(c => c.Id));
            Assert.False(string.IsNullOrEmpty(ServiceProxy.UserInfoKey));
            Assert.Equal("7012345", (string)JObject.Parse(ApplicationController.AdditionalModel + "")["Company"]["RegistryNumber"]);
        }

        [Fact]
        public async Task LoginWithAWrongPasswordIsRefused()
        {
            // A wrong password surfaces as a plain Exception carrying the server's message.
            var error = await Assert.ThrowsAsync<Exception>(() => new AuthenticationLogic().Login(new User { Id = "cashier", Password = "4321" }));

            Assert.Contains("нууц үг буруу", error.Message);
        }

        [Fact]
        public async Task LicenceCheckLogsOut()
        {
            var loggedOut = false;
            // LogOut is a static hook. It is reset in finally so that a failing check does not
            // leave it set for other tests.
            MobileUtils.LogOut = () => loggedOut = true;
            try
            {
                await new AuthenticationLogic().CheckLicense();
            }
            finally
            {
                MobileUtils.LogOut = null;
            }

            Assert.True(loggedOut);
        }

        [Fact]
        public async Task LicenceRequestIsRefused()
        {
            var error = await Assert.ThrowsAsync<Exception>(() => new AuthenticationLogic().SendLicenseRequest());

            Assert.Contains("refused", error.Message);
        }
    }
}
