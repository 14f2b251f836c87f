using System;
using System.Threading.Tasks;
using AndroidHost;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.InvoiceMobile;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.InvoiceMobile.Entity.Interfaces;
using Xunit;

namespace SolmeVik.Tests.Invoice
{
    /// <summary>The rules the invoice jobs rest on: VAT taken out of prices, the validators, numbering, refusals.</summary>
    public sealed class InvoiceRulesTests : IAsyncLifetime
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test gets its own server
        /// with the default data. DisposeAsync disposes it after that test.
        /// </summary>
        private readonly InvoiceServerFixture server = new InvoiceServerFixture();

        /// <summary>
        /// The smallest ICalculatableItem, so that InventoryUtils.CalcItem can be driven without a
        /// screen. HasVat holds "Y" or "N".
        /// </summary>
        private sealed class Line : ICalculatableItem
        {
            public string HasVat { get; set; }
            public decimal Qty { get; set; }
            public decimal BasePrice { get; set; }
            public decimal Price { get; set; }
            public decimal PriceNonVat { get; set; }
            public decimal Amount { get; set; }
            public decimal AmountNonVat { get; set; }
            public decimal VatAmount { get; set; }
            public decimal DiscountPercent { get; set; }
            public decimal DiscountAmount { get; set; }
        }

        public async Task InitializeAsync()
        {
            // signed in as admin: the app's settings (VatPercent 10, ItemTaxMethod WITHVAT, UseDocumentNumbering Y)
            await Device.Login("admin", "admin");
            // This is set after Login, so the tests run as organization 1 whatever state the
            // sign-in leaves.
            InvoiceUtils.CurrentOrganization = new Organization { PkId = 1, RegistryNumber = "5123456" };
        }

        public Task DisposeAsync()
        {
            server.Dispose();
            return Task.CompletedTask;
        }

        [Fact]
        public void VatIsTakenOutOfThePriceOfAVatLineOnly()
        {
            Assert.Equal(10m, GeneralConfiguration.VatPercent);
            // VAT is inside the price: 55000 × 10 / 110 = 5000.
            Assert.Equal(5000m, InventoryUtils.GetTaxAmount(55000m));

            var line = new Line { HasVat = "Y", Qty = 2, BasePrice = 15000 };
            InventoryUtils.CalcItem(line, "QTY", 2);
            // 2 × 15000 = 30000. VAT is 30000 × 10 / 110 = 2727.27, rounded to two places, which
            // leaves 27272.73 without VAT. PriceNonVat, 15000 / 1.1, keeps six places.
            Assert.Equal((30000m, 2727.27m, 27272.73m, 13636.363636m), (line.Amount, line.VatAmount, line.AmountNonVat, line.PriceNonVat));

            InventoryUtils.CalcItem(line, "DISCOUNTPERCENT", 10);
            // A 10 % discount makes the price 13500 and the amount 2 × 13500 = 27000. The discount
            // is 3000 over both units, and VAT is 27000 × 10 / 110 = 2454.55.
            Assert.Equal((13500m, 27000m, 3000m, 2454.55m), (line.Price, line.Amount, line.DiscountAmount, line.VatAmount));

            InventoryUtils.CalcItem(line, "HASVAT", "N");
            // Without VAT the whole amount counts as non-VAT and the VAT is zero.
            Assert.Equal((27000m, 0m), (line.AmountNonVat, line.VatAmount));
        }

        [Fact]
        public void ValidatorsCheckEmailsRegistryNumbersAndPasswords()
        {
            Assert.True(InvoiceUtils.IsValidEmailAddress("info@solmevik.mn"));
            Assert.False(InvoiceUtils.IsValidEmailAddress("info@"));
            Assert.True(InvoiceUtils.IsValidRegisteryNumber("УБ90010112"));
            Assert.False(InvoiceUtils.IsValidRegisteryNumber("9001011"));
            Assert.True(InvoiceMobileUtils.IsPasswordValid("Invoice1"));
            Assert.False(InvoiceMobileUtils.IsPasswordValid("invoice"));
        }

        [Fact]
        public async Task InvoicesAreNumberedByTypeAndYear()
        {
            using var logic = new DocumentBusinessLogic();
            // The expected serial is counted from the server's rows, so the test holds whatever
            // the data has for this year.
            var thisYear = (long)server.Value("SELECT COUNT(*) FROM Document WHERE DocumentType = 'IssuedInvoice' AND strftime('%Y', DocumentDate) = strftime('%Y', 'now', 'localtime')");
            Assert.Equal($"IssuedInvoice-{DateTime.Today.Year}-{thisYear + 1:00000}", await logic.GetNextDocumentNumber("IssuedInvoice", DateTime.Today));
            // The serial restarts each year: last year's issued invoices in the data give 00002.
            Assert.Equal($"IssuedInvoice-{DateTime.Today.Year - 1}-00002", await logic.GetNextDocumentNumber("IssuedInvoice", new DateTime(DateTime.Today.Year - 1, 8, 1)));
            // Each document type has its own series.
            Assert.Equal("ReceivedInvoice-2023-00001", await logic.GetNextDocumentNumber("ReceivedInvoice", new DateTime(2023, 8, 1)));
        }

        [Fact]
        public async Task UnknownTaxPayersAndSettledInvoicesAreRefused()
        {
            using var logic = new InvoiceMobileBusinessLogic();
            Assert.Equal("Номин Трейд ХХК", await logic.GetTaxCustomerName("2765432"));
            Assert.Equal("Татвар төлөгч олдсонгүй.", (await Assert.ThrowsAsync<Exception>(() => logic.GetTaxCustomerName("1111111"))).Message);
            // 104 is paid already; 201 is another organization's invoice to Солмевик, which may pay it
            Assert.Equal("Төлөгдөөгүй нэхэмжлэл олдсонгүй.", (await Assert.ThrowsAsync<Exception>(() => logic.ChangePaymentStatusToPaid(104))).Message);
            // No exception is expected here. The row check below is the proof that the status
            // changed.
            await logic.ChangePaymentStatusToPaid(201);
            Assert.Equal("P", server.Value("SELECT PaymentStatus FROM IssuedInvoiceHeader WHERE DocumentPkId = 201"));
        }
    }
}
