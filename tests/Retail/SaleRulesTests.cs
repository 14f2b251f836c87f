using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AndroidHost;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.Entity;
using Xunit;

namespace SolmeVik.Tests.Retail
{
    /// <summary>The app started once (the main store's POS data loaded as after login) for the rules of the sale.</summary>
    public sealed class SaleRulesFixture : IDisposable
    {
        /// <summary>
        /// Initialised before the constructor body runs, so StartApp below already has its server.
        /// </summary>
        public RetailServerFixture Server { get; } = new RetailServerFixture();
        public Device Device { get; }

        public SaleRulesFixture()
        {
            Device = Server.StartApp();
        }

        public void Dispose()
        {
            // The device was started against this server, so it is closed first.
            Device.Dispose();
            Server.Dispose();
        }
    }

    /// <summary>
    /// The rules the sale rests on, through the app's own business logic (008) over the POS data it downloaded: an item's
    /// price by the store's price channel (RetailMobileBusinessLogic.GetItemPrice), its discount (GetItemDiscount: the
    /// item's own, else the store's template), and the stock check of a sale's issue (CheckItemEndQty, on the server).
    /// </summary>
    public class SaleRulesTests : IClassFixture<SaleRulesFixture>
    {
        /// <summary>
        /// Read once for the class, so every test compares against the same day even across
        /// midnight.
        /// </summary>
        private static readonly DateTime Today = DateTime.Today;
        private readonly RetailMobileBusinessLogic logic = new RetailMobileBusinessLogic();

        public SaleRulesTests(SaleRulesFixture fixture)
        {
            // xUnit builds a new instance for each test, and one test switches to the branch (2),
            // so the store is reset here every time.
            GeneralConfiguration.RetailPkId = 1;
        }

        /// <summary>
        /// Only the item, date, customer and line vary. The other arguments are the same for every
        /// price here.
        /// </summary>
        private decimal Price(long itemPkId, DateTime date, long customerPkId = 0, SaleLine line = null) =>
            logic.GetItemPrice(date, itemPkId, 1, 1, 0, 0, customerPkId, line);

        [Fact]
        public void APriceComesFromTheStoresChannelThenItsParentsThenTheItem()
        {
            var line = new SaleLine();
            // the store's channel (RETAIL): today's bread, tomorrow's new price
            Assert.Equal(2600m, Price(1, Today, line: line));
            Assert.Equal(2L, line.ItemPriceChannelPkId);
            // No line is passed, so the price is found without one.
            Assert.Equal(2700m, Price(1, Today.AddDays(1)));
            // a customer's own price before everyone's
            Assert.Equal((4500m, 4300m), (Price(4, Today), Price(4, Today, customerPkId: 12)));
            // milk only has a price in the parent channel (BASE); apples none: their own sale price
            Assert.Equal(4000m, Price(2, Today, line: line));
            Assert.Equal(1L, line.ItemPriceChannelPkId);
            Assert.Equal(6000m, logic.GetItemPrice(Today, 3, 2, 1, 0, 0, 0, line));
            // The same line is reused: a price from no channel sets the channel back to null
            // rather than keeping milk's 1.
            Assert.Null(line.ItemPriceChannelPkId);

            // the branch (ZAISAN): its bread, the beer of its parent channel
            GeneralConfiguration.RetailPkId = 2;
            Assert.Equal((2550m, 4500m), (Price(1, Today), Price(4, Today)));
        }

        [Fact]
        public void AnItemsOwnDiscountComesBeforeTheStoresTemplateFromItsQuantity()
        {
            var line = new SaleLine();
            // water: 10 % of 1,200 is 120, rounded to the 50s of its discount
            var water = logic.GetItemDiscount(5, 1, 1, 1, 1200, 0, line);
            // 120 becomes 100, so the rounding to 50s goes down.
            Assert.Equal((100m, 10m, 2L), (water.Discount, water.DiscountPercent, line.DiscountTemplatePkId.Value));

            // milk's brand has 5 % from three, bread's category 100 from ten (the store's template, rounded to 10s)
            Assert.Equal(0m, logic.GetItemDiscount(2, 1, 1, 2, 4000, 0, line).Discount);
            // From three: 5 % of 4,000 is 200. At two there is no discount.
            Assert.Equal(200m, logic.GetItemDiscount(2, 1, 1, 3, 4000, 0, line).Discount);
            // The line now holds the store template (1), replacing water's item discount (2).
            Assert.Equal(1L, line.DiscountTemplatePkId);
            Assert.Equal((0m, 100m), (logic.GetItemDiscount(1, 1, 1, 9, 2600, 0, null).Discount, logic.GetItemDiscount(1, 1, 1, 10, 2600, 0, null).Discount));

            // the branch has no template
            Assert.Equal(0m, logic.GetItemDiscount(2, 1, 2, 3, 4000, 0, null).Discount);
        }

        [Fact]
        public void AStoresOwnItemDiscountIsNotGivenAtAnotherStore()
        {
            // water's 10 % is the main store's: the branch, without a template, gives none
            Assert.Equal(0m, logic.GetItemDiscount(5, 1, 2, 1, 1200, 0, null).Discount);
        }

        [Fact]
        public async Task AnIssueIsCheckedAgainstTheWarehousesStockItemByItem()
        {
            InventoryLine Water(decimal qty, long warehousePkId = 0) => new InventoryLine { ItemPkId = 5, WarehousePkId = warehousePkId, OutQty = qty, Status = "A" };

            await logic.CheckItemEndQty(new List<InventoryLine> { Water(2) });
            // two lines of one item count together; the central warehouse has no water
            var refused = await Assert.ThrowsAsync<Exception>(() => logic.CheckItemEndQty(new List<InventoryLine> { Water(1), Water(2) }));
            // The number in brackets is the warehouse's stock: 2 here, 0 in the central warehouse
            // below.
            Assert.Equal("Үлдэгдэл хүрэлцэхгүй байна: Цэвэр ус 0.5л (2)", refused.Message);
            refused = await Assert.ThrowsAsync<Exception>(() => logic.CheckItemEndQty(new List<InventoryLine> { Water(1, 3) }));
            Assert.Equal("Үлдэгдэл хүрэлцэхгүй байна: Цэвэр ус 0.5л (0)", refused.Message);
        }
    }
}
