using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.POS;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.RestaurantPOSMobile.BusinessLogic;
using SolmeVik.RestaurantPOSMobile.Entity;
using Xunit;

namespace SolmeVik.Tests.Restaurant
{
    /// <summary>
    /// The rules the order jobs rest on, through the app's own code (025): may a bill be opened on the cashier day
    /// (RestaurantPOSUtils.AllowSaveBill), and may an order still be saved (RestaurantPOSMobileBusinessLogic.CheckOrder).
    /// </summary>
    [Collection("Restaurant")]
    public class OrderRulesTests : IAsyncLifetime
    {
        /// <summary>
        /// These are the exact messages AllowSaveBill throws, compared as text.
        /// </summary>
        private const string Closed = "Хаалттай байна, өдрийн нээлтээ хийнэ үү!";
        private const string DayNotClosed = "Өмнөх өдрийн хаалт хийгдээгүй байна.";

        /// <summary>
        /// The Restaurant collection shares one server across its tests. That is why every test
        /// resets the cashier day first.
        /// </summary>
        private readonly RestaurantServerFixture fixture;
        private readonly RestaurantPOSMobileBusinessLogic logic = new RestaurantPOSMobileBusinessLogic();

        public OrderRulesTests(RestaurantServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>A waiter signed in on today's open cashier day, with the POS data loaded as after login.</summary>
        public async Task InitializeAsync()
        {
            // A theory row may have left the shared cashier day moved or closed, so each test
            // starts from today's open day.
            SetCashierDay(0, "Y");
            await AndroidHost.Device.Login("user", "user");
            // The app works from this loaded copy, not from the row, so it is read again after the
            // row changes.
            GeneralConfiguration.ConfigModel = await logic.GetPOSData();
        }

        public Task DisposeAsync() => Task.CompletedTask;

        /// <summary>
        /// A new bill ("A") needs today's open day: a closed day or yesterday's day refuses it,
        /// even when OpenTime is today. A bill being modified ("M") passes in both cases.
        /// </summary>
        [Theory]
        [InlineData(0, "Y", false, "A", null)]
        [InlineData(0, "N", false, "A", Closed)]
        [InlineData(1, "Y", false, "A", DayNotClosed)]
        [InlineData(1, "Y", true, "A", DayNotClosed)]
        [InlineData(0, "N", false, "M", null)]
        [InlineData(1, "Y", true, "M", null)]
        public async Task AllowSaveBillWantsTodaysOpenDayForANewBill(int daysAgo, string cashierStatus, bool openTime, string documentStatus, string refusal)
        {
            SetCashierDay(daysAgo, cashierStatus);
            // This reloads the config so that CashierDocumentDate is the date SetCashierDay just
            // wrote.
            GeneralConfiguration.ConfigModel = await logic.GetPOSData();
            // the business day began at midnight: yesterday's day is over
            GeneralConfiguration.ConfigModel.Restaurant.OpenTime = openTime ? DateTime.Today : (DateTime?)null;

            // The task is started once. It is awaited in whichever branch applies, so the refusal
            // checked is the one from this call.
            var allow = RestaurantPOSUtils.AllowSaveBill(GeneralConfiguration.ConfigModel.CashierDocumentDate, documentStatus);

            if (refusal == null)
                Assert.True(await allow);
            else
                Assert.Equal(refusal, (await Assert.ThrowsAsync<Exception>(() => allow)).Message);
        }

        [Fact]
        public async Task CheckOrderPassesALiveOrderAndRefusesOneChangedSinceItWasRead()
        {
            var documentPkId = await SaveNewOrder();
            var read = await logic.GetOrderDocument(documentPkId);

            // An empty string means the order may be saved.
            Assert.Equal("", await logic.CheckOrder(documentPkId, read.OrderHeader.ModifiedDate));

            // another waiter saves it again
            var header = new SaleHeader();
            // The copy keeps the DocumentPkId and the read ModifiedDate. Saving it as MODIFIED is
            // what makes the earlier read out of date.
            ReflectionUtils.CopyPropertyValues(read.OrderHeader, header);
            header.Status = EntityStatus.MODIFIED;
            // With no lines, only the header is saved again.
            await Save(header, new List<SaleLine>());

            Assert.Equal("Захиалгын мэдээлэл өөрчлөгдөсөн тул хадгалах боломжгүй!", await logic.CheckOrder(documentPkId, read.OrderHeader.ModifiedDate));
        }

        [Fact]
        public async Task CheckOrderRefusesADeletedOrAFinishedOrder()
        {
            var deleted = await SaveNewOrder();
            var finished = await SaveNewOrder();

            await logic.DelOrder(deleted);
            // paid at the cash desk
            fixture.Server.Query($"UPDATE OrderHeader SET OrderStatus = 'D' WHERE DocumentPkId = {finished}");

            Assert.Equal("Устгасан захиалга байна!", await logic.CheckOrder(deleted));
            Assert.Equal("Биелсэн захиалгын төлөв өөрчлөх боломжгүй!", await logic.CheckOrder(finished));
        }

        /// <summary>The current cashier day (the POS's latest) set to today minus the days, with the status.</summary>
        private void SetCashierDay(int daysAgo, string cashierStatus)
        {
            // daysAgo 0 gives "-0 day", which is today. daysAgo 1 gives yesterday, for example
            // "…-01T00:00:00" on the 2nd of a month. Only the latest day (MAX(PkId)) is changed.
            fixture.Server.Query($"UPDATE CashierDay SET CashierDocumentDate = date('now', 'localtime', '-{daysAgo} day') || 'T00:00:00', " +
                                 $"CashierStatus = '{cashierStatus}' WHERE PkId = (SELECT MAX(PkId) FROM CashierDay)");
        }

        /// <summary>A new order of one item on table 3, made and saved as the sale screen does; its DocumentPkId.</summary>
        private async Task<long> SaveNewOrder()
        {
            var config = GeneralConfiguration.ConfigModel;
            // The header, the line and the document each get their own new key.
            var documentPkId = EntityUtils.CreateNewPkId();
            // BillNumber is this number's numeric value. Convert.ToInt64 throws if the number is
            // not all digits.
            var number = await logic.GetNextDocumentNumber();
            var header = new SaleHeader
            {
                PkId = EntityUtils.CreateNewPkId(), DocumentPkId = documentPkId, DocumentType = "Sale", DocumentDate = config.CashierDocumentDate,
                DocumentNumber = number, BillNumber = Convert.ToInt64(number), TablePkId = 3, TableName = "Ширээ 3", HallPkId = 1, HallName = "Их танхим",
                GuestQty = 2, OrderType = "I", WaiterPkId = 2, WaiterId = "user", WaiterName = "Bat Dorj", StoreName = config.Restaurant.Name,
                RestaurantPkId = config.Restaurant.PkId, POSPkId = config.POS.PkId, Status = EntityStatus.ADDED
            };
            var item = config.Items.First(i => i.Id == "F005");
            var line = new SaleLine
            {
                PkId = EntityUtils.CreateNewPkId(), DocumentPkId = documentPkId, DocumentDate = config.CashierDocumentDate, ItemPkId = item.PkId,
                ItemId = item.Id, ItemName = item.Name, ItemPrintName = item.Name, BasePrice = item.SalePrice, Price = item.SalePrice, Qty = 1,
                HasVat = EntityValue.YES, HasCityTax = EntityValue.YES, IsPrintToKitchen = item.IsPrintToKitchen, PrinterPkId = item.PrinterPkId,
                ItemTypes = item.ItemType, CreatedDate = DateTime.Now, Status = EntityStatus.ADDED
            };
            // This works out the line's amounts before saving, as a change on the sale screen
            // would.
            BillUtils.SaleRowChanged(line);
            await Save(header, new List<SaleLine> { line });
            return documentPkId;
        }

        private Task Save(SaleHeader header, List<SaleLine> lines)
        {
            // All four parts of a save are passed. Empty lists mean nothing was deleted.
            return logic.SaveOrder(new Dictionary<string, object>
            {
                ["SaleHeader"] = header, ["SaleLine"] = lines, ["Deleted"] = new List<object>(), ["SaleDeletedLine"] = new List<SaleDeletedLine>()
            });
        }
    }
}
