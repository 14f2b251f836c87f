using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.RestaurantPOSMobile;
using SolmeVik.RestaurantPOSMobile.Entity;
using Syncfusion.SfDataGrid;
using Xunit;

namespace SolmeVik.Tests.Restaurant
{
    /// <summary>
    /// The Restaurant POS app's jobs through its screens, each from the app's start as a waiter (RestaurantServerFixture.StartApp)
    /// against a fresh server stand-in with the default data: admin (Administrators) or user (Users, own orders only).
    /// Orders of the data: 1001 admin's on Ширээ 2, 1002 user's on VIP 1, 1003 user's on VIP 2 opened 90 minutes ago.
    /// </summary>
    public sealed class RestaurantAppTests : IDisposable
    {
        /// <summary>
        /// This is a new server for each test, because the tests change orders, tables and lists.
        /// </summary>
        private readonly RestaurantServerFixture server = new RestaurantServerFixture();
        private Device device;

        public void Dispose()
        {
            device?.Dispose();
            server.Dispose();
        }

        /// <summary>
        /// The old device is disposed before another opens, so a test can change user partway
        /// through.
        /// </summary>
        private void Start(string user)
        {
            device?.Dispose();
            device = server.StartApp(user);
        }

        /// <summary>
        /// Targets are paths such as "gv_Order/0/txtWaiterName": list, then row, then child view.
        /// </summary>
        private string Text(string target) => device.Find<TextView>(target).Text;

        private int Count(string target) => device.Find<AdapterView>(target).Count;

        /// <summary>
        /// This reads one child view from every row of an adapter view, in order.
        /// </summary>
        private string[] Rows(string target, string child) =>
            Enumerable.Range(0, Count(target)).Select(i => Text(target + "/" + i + "/" + child)).ToArray();

        /// <summary>
        /// Each record's Data is cast to T, so T must match the grid's row type.
        /// </summary>
        private T[] GridRows<T>(string target) => device.Find<SfDataGrid>(target).View.Records.Select(r => (T)r.Data).ToArray();

        private SaleLine[] SaleLines() => GridRows<SaleLine>("grid");

        /// <summary>
        /// This groups thousands and drops decimals, so 36328 becomes "36,328" with the current
        /// culture's separator.
        /// </summary>
        private static string Money(decimal amount) => string.Format("{0:##,##0}", amount);

        [Fact]
        public void RefreshInfoLoadsWhatTheServerHoldsNow()
        {
            Start("admin");
            // These rows are inserted after start, so the app's loaded lists lack them until a
            // refresh.
            server.Server.Query("INSERT INTO Hall VALUES (3, 'TERRACE', 'Дэнж', 3, 1, 'Y')");
            server.Server.Query("INSERT INTO RestaurantTable VALUES (11, 'D01', 'Дэнж 1', 1, 3, 'Y')");

            device.Do("tap fab_Add");
            Assert.Equal(new[] { "Их танхим", "VIP танхим" }, Rows("gv_Area_Table", "txtName"));

            device.Do("back", "item lvMenu 1");
            Assert.Equal("Лавлах амжилттай сэргээгдлээ", device.Toast);
            // Row 2 is the third hall, the one inserted above.
            device.Do("tap fab_Add", "item gv_Area_Table 2");
            Assert.Equal(new[] { "Их танхим", "VIP танхим", "Дэнж" }, Rows("gv_Area_Table", "txtName"));
            Assert.Equal(new[] { "Дэнж 1" }, Rows("gv_Table", "txtName"));
        }

        [Fact]
        public void OrderListShowsMyOrdersOrAllAndRefreshes()
        {
            Start("admin");
            // Admin sees only his own orders at first: 1001.
            Assert.Equal(new[] { "Ширээ 2" }, Rows("gv_Order", "txtTableName"));
            Assert.Equal("Administrator", Text("gv_Order/0/txtWaiterName"));

            device.Do("menu Бүх захиалга");
            Assert.Equal(new[] { "VIP 2", "Ширээ 2", "VIP 1" }, Rows("gv_Order", "txtTableName"));
            // Row 1 is Ширээ 2, order 1001.
            Assert.Equal(Money(36328), Text("gv_Order/1/txtTotalAmount").TrimEnd('₮'));

            // paid at the cash desk meanwhile; the list keeps showing all orders when the screen comes back
            server.Server.Query("UPDATE OrderHeader SET OrderStatus = 'D' WHERE DocumentPkId = 1002");
            // Leaving the list and coming back, then refreshing, drops 1002 but keeps the "all
            // orders" view.
            device.Do("tap fab_Add", "back", "menu Сэргээх");
            Assert.Equal(new[] { "VIP 2", "Ширээ 2" }, Rows("gv_Order", "txtTableName"));

            device.Do("menu Миний захиалга");
            Assert.Equal(new[] { "Ширээ 2" }, Rows("gv_Order", "txtTableName"));
        }

        [Fact]
        public void TableMapOffersWhatATableAllowsAndLocksAFreeTable()
        {
            Start("user");
            device.Do("tap fab_Add");
            // This reads the drawable of a table row, which marks the table as taken, locked or
            // free.
            int Icon(int row) => device.Find<ImageView>("gv_Table/" + row + "/imgTable").Drawable.ResourceId;
            // Row 1 is Ширээ 2, which holds admin's order 1001.
            Assert.Equal(Resource.Drawable.filled_table, Icon(1));

            device.Do("item gv_Table 0");
            Assert.Equal(new[] { "Ширээ сонгох", "Ширээ түгжих" }, Rows("gvMenu", "txtButton"));
            // admin's order: a waiter may only print it
            device.Do("tap btnOje", "item gv_Table 1");
            Assert.Equal(new[] { "Хэвлэх" }, Rows("gvMenu", "txtButton"));
            // his own order
            device.Do("tap btnOje", "item gv_Area_Table 1", "item gv_Table 0");
            Assert.Equal(new[] { "Захиалга сонгох", "Захиалга устгах", "Төлбөр төлөх", "Ширээ солих", "Зөөгч шилжүүлэх", "Зочдоор салгах", "Захиалга нэгтгэх", "Хэвлэх" },
                         Rows("gvMenu", "txtButton"));

            // Row 2 is the table with TablePkId 9.
            device.Do("tap btnOje", "item gv_Table 2", "button Ширээ түгжих");
            Assert.Equal("Амжилттай", device.Toast);
            Assert.Equal(Resource.Drawable.serving_table, Icon(2));
            Assert.Equal("Y", server.Value("SELECT ActiveStatus FROM TableStatus WHERE TablePkId = 9"));

            // On a locked table the same button unlocks it, and it is the only choice.
            device.Do("item gv_Table 2");
            Assert.Equal(new[] { "Ширээ түгжих" }, Rows("gvMenu", "txtButton"));
            device.Do("button Ширээ түгжих");
            Assert.Equal(Resource.Drawable.table, Icon(2));
            Assert.Equal("N", server.Value("SELECT ActiveStatus FROM TableStatus WHERE TablePkId = 9"));
        }

        [Fact]
        public void NewOrderGoesFromAFreeTableThroughGuestsAndOrderTypeToTheSaleScreen()
        {
            Start("admin");
            // Two male guests and one female guest make 3.
            device.Do("tap fab_Add", "item gv_Table 0", "button Ширээ сонгох", "tap btnPlusMale", "tap btnPlusMale", "tap btnPlusFemale");
            Assert.Equal("3", Text("txtTotal"));

            device.Do("tap btnContinue", "tap btnTakeAway", "tap btnContinue");
            Assert.Equal(("Их танхим", "Ширээ 1", "0004", "Administrator"), (Text("txtHall"), Text("txtTable"), Text("txtDocumentNumber"), Text("txtCashier")));

            device.Do("item gridViewItem 1", "tap btnSaveDoc");
            Assert.Equal(new[] { "Ширээ 2", "Ширээ 1" }, Rows("gv_Order", "txtTableName"));
            Assert.Equal("Авч явах", Text("gv_Order/1/txtOrderType"));
            var order = server.Server.Query("SELECT * FROM OrderHeader WHERE TablePkId = 1").Rows[0];
            // The two men go in as GuestAdultQty 2 and the woman as GuestAdultWomenQty 1.
            // Take-away is stored as "T".
            Assert.Equal(("0004", 3L, 2L, 1L, "T", "admin"), ((string)order["DocumentNumber"], (long)order["GuestQty"], (long)order["GuestAdultQty"],
                (long)order["GuestAdultWomenQty"], (string)order["OrderType"], (string)order["WaiterId"]));
            Assert.Equal("Хуушуур", server.Value($"SELECT ItemName FROM OrderLine WHERE DocumentPkId = {order["DocumentPkId"]}"));
            // Saving sends the new line to the kitchen printer, which is logged in PrintLog.
            Assert.Equal("Гал тогоо", server.Value($"SELECT Title FROM PrintLog WHERE DocumentPkId = {order["DocumentPkId"]}"));
        }

        [Fact]
        public void SaleScreenAddsAndChangesLinesWithVatAndCityTaxAndSavesTheOrder()
        {
            Start("admin");
            device.Do("item gv_Order 0", "button Захиалга сонгох");
            // 36,328 is order 1001's total before any change.
            Assert.Equal(Money(36328), Text("txtTotalPayAmount"));

            // Ундаа → Хүйтэн ундаа → Кока кола 0.5л (3,500), then +1, +1, −1, quantity 4 and a note
            device.Do("item gridViewMenuCategory 1", "item gridViewMenu 1", "item gridViewItem 0", "item grid 2",
                      "tap btnAddRow", "tap btnAddRow", "tap btnMinusRow");
            // The new cola line starts at 1, and +1, +1, −1 leave 2.
            Assert.Equal(2, SaleLines()[2].Qty);
            device.Do("tap btnNumbering", "type txtQty 4", "tap btnOrder", "tap btnComment", "type txtComment Мөсгүй", "tap btnSearch");
            // a line not yet printed goes without a reason, and with it the grid's selection
            device.Do("item gridViewItem 1", "item grid 3", "tap btnDeleteRow", "tap btnNumbering");
            // The deleted line took the selection with it, so the quantity pad has no line to work
            // on.
            Assert.Equal("Хоол сонгоогүй байна", device.Toast);

            Assert.Equal(new[] { ("F005", 2m), ("D001", 2m), ("D003", 4m) }, SaleLines().Select(l => (l.ItemId, l.Qty)));
            // 50,000 with VAT 10 % inside; city tax 1 % of the 45,455 without VAT, on top of each line
            Assert.Equal((Money(50000), Money(4545), Money(455), Money(50455)),
                         (Text("txtTotalAmount"), Text("txtVatAmount"), Text("txtCityTaxAmount"), Text("txtTotalPayAmount")));

            // 45,455 × 1 % = 454.55, shown as 455, and 50,000 + 455 = 50,455.
            device.Do("tap btnSaveDoc");
            Assert.Equal(Money(50455), Text("gv_Order/0/txtTotalAmount").TrimEnd('₮'));
            Assert.Equal((4m, "Мөсгүй"), ((decimal)server.Value("SELECT Qty FROM OrderLine WHERE DocumentPkId = 1001 AND ItemId = 'D003'"),
                                          (string)server.Value("SELECT ItemNote FROM OrderLine WHERE DocumentPkId = 1001 AND ItemId = 'D003'")));
            var order = server.Server.Query("SELECT * FROM OrderHeader WHERE DocumentPkId = 1001").Rows[0];
            // the guests and the order type of the order stay as they were
            Assert.Equal((50455m, 2L, 1L, "I"), ((decimal)order["TotalPayAmount"], (long)order["GuestQty"], (long)order["GuestAdultQty"], (string)order["OrderType"]));
        }

        [Fact]
        public void AnEmptyQuantityLeavesTheLineAsItIs()
        {
            Start("admin");
            // Confirming an empty quantity, then cancelling, must not change any line.
            device.Do("item gv_Order 0", "button Захиалга сонгох", "item grid 0", "tap btnNumbering", "type txtQty", "tap btnOrder", "tap btnCancel");
            Assert.Equal(new[] { ("F005", 2m), ("D001", 2m) }, SaleLines().Select(l => (l.ItemId, l.Qty)));
        }

        [Fact]
        public void ACategoryOfOnePickGroupShowsItsItemsAndLeavesTheCategoriesToChoose()
        {
            Start("admin");
            device.Do("item gv_Order 0", "button Захиалга сонгох", "item gridViewMenuCategory 2");
            Assert.Equal(new[] { "Зайрмаг", "Шоколадтай бялуу" }, Rows("gridViewItem", "txtName"));
            // With one pick group the sub-menu grid is never shown.
            Assert.DoesNotContain("#gridViewMenu ", device.Input("screen"));

            device.Do("item gridViewItem 1", "item gridViewMenuCategory 1");
            // Picking an item adds a line even while the categories are back on screen.
            Assert.Equal("S002", SaleLines().Last().ItemId);
            Assert.Equal(new[] { "Халуун ундаа", "Хүйтэн ундаа" }, Rows("gridViewMenu", "txtName"));
        }

        [Fact]
        public void APrintedLineIsTakenBackWithAReasonWithinTheDeleteTimeUnlessAllowedLater()
        {
            Start("user");
            // 1002, opened 25 minutes ago: one of the three printed colas goes back
            device.Do("item gv_Order 1", "button Захиалга сонгох", "item grid 2", "tap btnMinusRow");
            // These are the reasons to choose from: the data holds four.
            Assert.Equal(4, GridRows<IInfoEntity>("gridControl").Length);
            device.Do("item gridControl 0", "menu Сонгох");
            // Taking one of the three back leaves 2.
            Assert.Equal(2, SaleLines()[2].Qty);
            device.Do("tap btnSaveDoc");
            Assert.Equal(2m, server.Value("SELECT Qty FROM OrderLine WHERE DocumentPkId = 1002 AND ItemId = 'D003'"));
            // The row records the item, the quantity taken back, the reason and waiter 2, which is
            // the user.
            Assert.Equal("D003 1 Зочин цуцалсан 2", string.Join(" ", server.Server.Query(
                "SELECT ItemId, CAST(Qty AS INTEGER), ReasonName, WaiterPkId FROM SaleDeletedLine WHERE DocumentPkId = 1002").Rows[0].ItemArray));

            // 1003's lines were printed 90 minutes ago, past POSOrderDeleteTime (60)
            device.Do("item gv_Order 0", "button Захиалга сонгох", "item grid 0", "tap btnDeleteRow", "item gridControl 1", "menu Сонгох");
            Assert.Equal("Устгах хугацаа хэтэрсэн тул устгах боломжгүй байна.", Text("tvMessage").Trim());

            // an administrator (DelPOSOrderDeleteTime) still may
            Start("admin");
            device.Do("menu Бүх захиалга", "item gv_Order 0", "button Захиалга сонгох", "item grid 0", "tap btnDeleteRow", "item gridControl 1", "menu Сонгох");
            // Only the D002 line was taken back, so S001 is left.
            Assert.Equal(new[] { "S001" }, SaleLines().Select(l => l.ItemId));
            device.Do("tap btnSaveDoc");
            Assert.Equal(1L, server.Value("SELECT COUNT(*) FROM OrderLine WHERE DocumentPkId = 1003"));
            Assert.Equal("Буруу бичсэн", server.Value("SELECT ReasonName FROM SaleDeletedLine WHERE DocumentPkId = 1003 AND ItemId = 'D002'"));
        }

        [Fact]
        public void AnOrderMovesToAFreeTableOnly()
        {
            Start("admin");
            device.Do("item gv_Order 0", "button Ширээ солих", "item grvTable 1");
            // Row 1 of the first hall is the order's own table.
            Assert.Equal("Захиалга нь тухайн ширээн дээр байгаа тул шилжүүлэлх боломжгүй.", Text("tvMessage"));
            device.Do("button Хаах", "item grvTableHall 1", "item grvTable 0");
            // Row 0 of the second hall holds another order.
            Assert.Equal("Захиалгатай ширээ тул шилжүүлэлх боломжгүй.", Text("tvMessage"));
            device.Do("button Хаах", "item grvTable 3");
            // Row 3 of that hall is locked.
            Assert.Equal("Түгжигдсэн ширээ тул шилжүүлэлх боломжгүй.", Text("tvMessage"));

            // Row 3 of the first hall is Ширээ 4, which is free.
            device.Do("button Хаах", "item grvTableHall 0", "item grvTable 3", "button Тийм");
            Assert.Equal("Ширээ амжилттай солигдлоо", device.Toast);
            Assert.Equal("Ширээ 4", Text("gv_Order/0/txtTableName"));
            Assert.Equal(4L, server.Value("SELECT TablePkId FROM OrderHeader WHERE DocumentPkId = 1001"));
        }

        [Fact]
        public void AnOrderMovedToAnotherHallPrintsToThatHallsPrinters()
        {
            Start("admin");
            device.Do("item gv_Order 0", "button Ширээ солих", "item grvTableHall 1", "item grvTable 2", "button Тийм");
            // Moving the order also rewrites its hall, so printing follows the new hall.
            Assert.Equal("2 VIP 3 VIP танхим", string.Join(" ", server.Server.Query(
                "SELECT HallPkId, TableName, HallName FROM OrderHeader WHERE DocumentPkId = 1001").Rows[0].ItemArray));

            device.Do("item gv_Order 0", "button Хэвлэх");
            // The VIP bar is offered now, because it belongs to the VIP hall.
            Assert.Equal(new[] { "Гал тогоо", "Бар", "VIP бар", "Төлбөрийн мэдээлэл" }, Rows("grvTable", "txtName"));
        }

        [Fact]
        public void AnOrderIsHandedToAnotherWaiter()
        {
            Start("admin");
            device.Do("item gv_Order 0", "button Зөөгч шилжүүлэх");
            // Only the other waiter is offered, not the current one.
            Assert.Equal(new[] { "Bat Dorj" }, Rows("grvWaiter", "txtName"));

            device.Do("item grvWaiter 0", "button Тийм");
            Assert.Equal("Зөөгч амжилттай солигдлоо", device.Toast);
            // The order is no longer admin's, so his "my orders" list is empty.
            Assert.Equal(0, Count("gv_Order"));
            Assert.Equal("2 user Bat Dorj", string.Join(" ", server.Server.Query(
                "SELECT WaiterPkId, WaiterId, WaiterName FROM OrderHeader WHERE DocumentPkId = 1001").Rows[0].ItemArray));
        }

        [Fact]
        public void AWaiterDeletesHisOwnOrderOnly()
        {
            Start("user");
            device.Do("menu Бүх захиалга", "item gv_Order 1");
            // User opens admin's order on Ширээ 2 and may only print it.
            Assert.Equal("Ширээ 2", Text("lblTotal"));
            Assert.Equal(new[] { "Хэвлэх" }, Rows("gvMenu", "txtButton"));

            // Row 2 of the "all orders" list is 1002, user's own order.
            device.Do("tap btnDel", "item gv_Order 2", "button Захиалга устгах", "button Тийм");
            Assert.Equal(new[] { "VIP 2", "Ширээ 2" }, Rows("gv_Order", "txtTableName"));
            Assert.Equal(0L, server.Value("SELECT COUNT(*) FROM OrderHeader WHERE DocumentPkId = 1002"));
            Assert.Equal(0L, server.Value("SELECT COUNT(*) FROM OrderLine WHERE DocumentPkId = 1002"));
            // The deletion is logged with the user who made it.
            Assert.Equal("user", server.Value("SELECT ModifiedBy FROM LogOrderHeader WHERE DocumentPkId = 1002"));
        }

        [Fact]
        public void PrintSendsTheBillOrTheOrderToAnotherPrinter()
        {
            Start("admin");
            device.Do("item gv_Order 0", "button Хэвлэх");
            // the hall's printers (not the VIP bar) and the bill
            Assert.Equal(new[] { "Гал тогоо", "Бар", "Төлбөрийн мэдээлэл" }, Rows("grvTable", "txtName"));

            device.Do("item grvTable 1", "item grvTable 2");
            // The kitchen line goes to printer 2, Бар. The bill is logged with no printer, shown
            // as "-".
            Assert.Equal("2 Бар | - Төлбөрийн мэдээлэл", string.Join(" | ", server.Server.Query(
                "SELECT IFNULL(PrinterPkId, '-') || ' ' || Title FROM PrintLog WHERE DocumentPkId = 1001 ORDER BY PkId").Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
        }

        [Fact]
        public void ItemsAndReasonsAreKeptInTheirLists()
        {
            Start("admin");
            device.Do("item lvMenu 2", "menu Нэмэх", "type txtId F008", "type txtName Хонины шөл", "tap btnSave", "menu Сэргээх");
            // After the refresh the new item sits at row 13 of the data's item list.
            var added = GridRows<IInfoEntity>("gridControl")[13];
            Assert.Equal(("F008", "Хонины шөл"), (added.Id, added.Name));

            device.Do("item gridControl 13", "menu Засах", "type txtName Хонины мах", "tap btnSave");
            Assert.Equal("Хонины мах", server.Value("SELECT Name FROM Item WHERE Id = 'F008'"));
            device.Do("menu Сэргээх", "item gridControl 13", "menu Устгах");
            Assert.Equal(0L, server.Value("SELECT COUNT(*) FROM Item WHERE Id = 'F008'"));

            // Deleting row 3 of the reasons removes R04 from the list and from the server.
            device.Do("back", "item lvMenu 3", "item gridControl 3", "menu Устгах");
            Assert.Equal(new[] { "R01", "R02", "R03" }, GridRows<IInfoEntity>("gridControl").Select(r => r.Id));
            Assert.Equal(3L, server.Value("SELECT COUNT(*) FROM Reason"));

            // a waiter only looks
            Start("user");
            device.Do("item lvMenu 2");
            // A waiter's screen has no add or delete command.
            Assert.DoesNotContain("Нэмэх", device.Screen());
            Assert.DoesNotContain("Устгах", device.Screen());
        }
    }
}
