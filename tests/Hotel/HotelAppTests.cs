using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Com.Syncfusion.Charts;
using SolmeVik.Droid.UI;
using SolmeVik.HotelMobile.Entity.BusinessModel;
using Syncfusion.SfDataGrid;
using Xunit;

namespace SolmeVik.Tests.Hotel
{
    /// <summary>
    /// The Hotel app's jobs through its screens, each from the app's start as the reception (HotelServerFixture.StartApp)
    /// against a fresh server stand-in with the default data: room 101 with guests (check-in 701, 420 000, 200 000 paid in
    /// cash today), 103 with guests (702, 900 000, 500 000 paid by bank), 102 booked from today (BK-0001, two guests),
    /// today's room service RS-0001, minibar MB-0001 and laundry LD-0002 of room 101 and laundry LD-0001 of 103.
    /// </summary>
    public sealed class HotelAppTests : IDisposable
    {
        private readonly HotelServerFixture server = new HotelServerFixture();
        private Device device;

        public void Dispose()
        {
            device?.Dispose();
            server.Dispose();
        }

        private void Start(string user = "admin")
        {
            device?.Dispose();
            device = server.StartApp(user);
        }

        private string Text(string target) => device.Find<TextView>(target).Text;

        private string[] Texts(params string[] targets) => targets.Select(Text).ToArray();

        private string Code(string codeEdit) => device.Find<CodeEdit>(codeEdit).GetId();

        /// <summary>Picks a lookup's row (a code edit opens its list at most once a second: not a double tap).</summary>
        private void Lookup(string codeEdit, int row)
        {
            CodeEdit.LastCodeEditShowList = DateTime.MinValue;
            device.Do("tap " + codeEdit + "/1/0", "tap listView/" + row, "tap btnSelect");
        }

        private bool Shows(string text) => device.Screen().Contains(text);

        private (object, double)[] Points(string chart) =>
            device.Find<SfChart>(chart).Series[0].DataPoints.Select(p => (p.XValue, p.YValue)).ToArray();

        /// <summary>Opens a screen of the navigation: a sub menu, then its tile.</summary>
        private void Open(int menu, int tile) => device.Do("item lvMenu " + menu, "item gridControl " + tile);

        [Fact]
        public void HomeDashboardCountsRoomsGuestsServicesAndPaymentsOfALocation()
        {
            Start();
            Assert.Equal(new[] { "6", "2", "4", "(33.3%)" },
                Texts("valueMiddleLeftRoomInfo", "valueMiddleCenterRoomInfo", "valueMiddleRightRoomInfo", "txtRoomUsagePercent"));
            Assert.Equal(new[] { "9K", "23K", "50K", "Кока кола 0.5л", "200K", "1.41M" },
                Texts("txtMinibarAmount", "txtLaundryAmount", "txtRoomServiceAmount", "txtMinibarName", "txtCashAmount", "txtTotalAmt"));

            Lookup("cdeLocation", 1);
            Assert.Equal(new[] { "1", "0", "1", "0" },
                Texts("valueMiddleLeftRoomInfo", "valueMiddleCenterRoomInfo", "valueMiddleRightRoomInfo", "txtTotalAmt"));
        }

        [Fact]
        public void CheckInFromABookingPricesTheStayByItsChannelAndStoresIt()
        {
            Start();
            Open(1, 0);
            device.Do("tap imgBtnBooking", "item lvItems 0", "tap btnCheckIn");
            Assert.Equal(new[] { "102", "WEB" }, new[] { Code("cdeRoom"), Code("cdePriceChannel") });
            Assert.Equal(new[] { "BK-0001", "2", "2" }, Texts("txtBookingInfo", "txtSpendQty", "txtGuestQty"));

            // two nights at the website's 140 000 and the second guest's 35 000 a night; VAT in the price, city tax on top
            device.Do("tap btnCalcAmount");
            Assert.Equal(new[] { "350000.0", "31818.18", "3181.82", "353181.82" },
                Texts("txtRoomPrice", "txtVatAmount", "txtCityTaxAmount", "txtTotalAmount"));

            device.Do("tap btnSave");
            Assert.Equal("Амжилттай хадгаллаа.", device.Toast);
            Assert.Equal(353181.82, Convert.ToDouble(server.Value("SELECT TotalAmount FROM CheckInHeader WHERE RoomPkId = 2")));
            Assert.Equal(2L, server.Value("SELECT COUNT(*) FROM CheckInGuestLine g JOIN CheckInHeader h ON h.DocumentPkId = g.DocumentPkId WHERE h.RoomPkId = 2"));
        }

        [Fact]
        public void CheckInIsNotStoredWithoutARoomAndABookingChosenAgainKeepsItsGuestsOnce()
        {
            Start();
            Open(1, 0);
            device.Do("tap imgBtnBooking", "item lvItems 0", "tap btnCheckIn", "tap cdeRoom/1/0", "tap btnSave");
            Assert.Null(server.Value("SELECT 1 FROM CheckInHeader WHERE BookingDocumentNumber = 'BK-0001'"));

            device.Do("tap imgBtnBooking", "item lvItems 0", "tap btnCheckIn", "tap btnSave");
            Assert.Equal("Амжилттай хадгаллаа.", device.Toast);
            Assert.Equal(353181.82, Convert.ToDouble(server.Value("SELECT TotalAmount FROM CheckInHeader WHERE RoomPkId = 2")));
            Assert.Equal(2L, server.Value("SELECT COUNT(*) FROM CheckInGuestLine g JOIN CheckInHeader h ON h.DocumentPkId = g.DocumentPkId WHERE h.RoomPkId = 2"));
            Assert.Equal(server.Value("SELECT LocationId FROM RoomView WHERE PkId = 2"), server.Value("SELECT POSId FROM CheckInHeader WHERE RoomPkId = 2"));
        }

        [Fact]
        public void CheckOutBillsTheNightsTheServicesAndAHalfDayAgainstWhatWasPaid()
        {
            Start();
            Open(1, 1);
            Lookup("cdeRoom", 0);
            Assert.Equal(new[] { "420,000", "423,818.18", "200,000", "223,818.18" },
                Texts("txtRoomPrice", "txtTotalAmount", "txtPaidAmount", "txtPayBalance"));

            // with the room's minibar, room service and laundry (67 000) and a half day's 75 000
            device.Do("check chkHasHalfRoomPrice", "tap btnCalcAmount");
            Assert.Equal(new[] { "67,000", "567,109.09", "367,109.09" }, Texts("txtServiceAmt", "txtTotalAmount", "txtPayBalance"));
        }

        [Fact]
        public void PaymentByBankIsStoredAgainstTheRoomsCheckIn()
        {
            Start();
            Open(1, 2);
            Lookup("cdeRoom", 1);
            Assert.Equal(new[] { "423,318.18", "500,000" }, Texts("txtPayAmount", "txtPaidAmount"));

            device.Do("tap txtBankAmount", "type txtAmount 150000", "button Оруулах");
            Assert.Equal("273,318.18", Text("txtPayAmount"));
            Lookup("cdeBank", 1);
            device.Do("type txtDocumentNumber PAY-0003", "type txtDocumentDesc Өрөө 103 төлбөр", "tap btnSave");

            Assert.Equal("Амжилттай хадгаллаа.", device.Toast);
            var row = server.Server.Query("SELECT PaymentType, Amount, BankPkId, CheckInHeaderPkId FROM PaymentHeader WHERE DocumentNumber = 'PAY-0003'").Rows;
            Assert.Equal(new object[] { "B", 150000.0, 2L, 702L }, new[] { row[0][0], Convert.ToDouble(row[0][1]), row[0][2], row[0][3] });
        }

        [Fact]
        public void PaymentByCashAndBankLeavesTheRestToPayAndTheWholeBalanceCanBePaid()
        {
            Start();
            Open(1, 2);
            Lookup("cdeRoom", 0);
            device.Do("tap txtCashAmount", "type txtAmount 100000", "button Оруулах");
            Assert.Equal("191,427.27", Text("txtPayAmount"));
            device.Do("tap txtBankAmount", "type txtAmount 50000", "button Оруулах");
            Assert.Equal("141,427.27", Text("txtPayAmount"));
            CodeEdit.LastCodeEditShowList = DateTime.MinValue;
            device.Do("tap cdeCashier/1/0", "item gridControl 0", "menu Сонгох");
            Lookup("cdeBank", 1);
            device.Do("type txtDocumentNumber PAY-0003", "type txtDocumentDesc Өрөө 101 төлбөр", "tap btnSave");
            Assert.Equal("Амжилттай хадгаллаа.", device.Toast);

            device.Do("item gridControl 2");
            Lookup("cdeRoom", 0);
            Assert.Equal(new[] { "141,427.27", "350,000" }, Texts("txtPayAmount", "txtPaidAmount"));
            device.Do("tap txtCashAmount", "type txtAmount 141427.27", "button Оруулах");
            CodeEdit.LastCodeEditShowList = DateTime.MinValue;
            device.Do("tap cdeCashier/1/0", "item gridControl 0", "menu Сонгох", "type txtDocumentNumber PAY-0004", "type txtDocumentDesc Өрөө 101 үлдэгдэл", "tap btnSave");
            Assert.Equal(491427.27, Convert.ToDouble(server.Value("SELECT SUM(Amount) FROM PaymentHeader WHERE CheckInHeaderPkId = 701")));
        }

        [Fact]
        public void PaymentsCancelledAmountGoesBackToTheRestToPay()
        {
            Start();
            Open(1, 2);
            Lookup("cdeRoom", 0);
            device.Do("tap txtBankAmount", "type txtAmount 50000", "button Оруулах", "tap txtCashAmount", "type txtAmount 100000", "button Оруулах");
            device.Do("tap txtCashAmount", "button Болих");
            Assert.Equal("241,427.27", Text("txtPayAmount"));
        }

        [Fact]
        public void PaymentRefusesAnOverpaymentAndMissingDetails()
        {
            Start();
            Open(1, 2);
            // the empty form: what is missing
            device.Do("tap btnSave");
            Assert.Equal("Дүн оруулаагүй байна!\nӨрөө сонгоогүй байна!\nГүйлгээний утга хоосон байж болохгүй!\nБаримтын дугаар оруулна уу!\n", Text("tvMessage"));
            device.Do("tap btnOk");
            Lookup("cdeRoom", 1);
            device.Do("tap txtCashAmount", "type txtAmount 500000", "button Оруулах", "tap btnSave");

            var warning = Text("tvMessage");
            Assert.Contains("Төлөх дүнгээс илүү төлөх боломжгүй!", warning);
            Assert.Contains("Касс сонгоогүй байна!", warning);
            Assert.Contains("Гүйлгээний утга хоосон байж болохгүй!", warning);
            Assert.Contains("Баримтын дугаар оруулна уу!", warning);
            Assert.Null(server.Value("SELECT 1 FROM PaymentHeader WHERE PaymentType = 'C' AND Amount = 500000"));
        }

        [Fact]
        public void RoomServiceDocumentTakesServicesForARoomWithGuests()
        {
            Start();
            Open(2, 3);
            device.Do("tap ecFilter/0", "tap btnFilter");
            Assert.True(Shows("| 101 | 2 |  | 50,000"));

            device.Do("menu Шинэ");
            Lookup("cdeRoom", 1);
            device.Do("item sfTabView 1", "tap btnAddNew", "tap listView/1", "tap btnSelect", "tap btnAddNew", "tap listView/1", "tap btnSelect");
            Assert.Equal(new[] { "2", "20,000", "20,000" }, Texts("lvSaleLine/0/txtQty", "lvSaleLine/0/txtAmount", "txtTotalAmount"));

            device.Do("tap btnSave");
            Assert.Equal("Амжилттай хадгаллаа.", device.Toast);
            var line = server.Server.Query("SELECT HotelServiceId, Qty, Amount, CheckInHeaderPkId FROM RoomServiceLine WHERE RoomPkId = 3").Rows[0];
            Assert.Equal(new object[] { "R02", 2.0, 20000.0, 702L }, new[] { line[0], Convert.ToDouble(line[1]), Convert.ToDouble(line[2]), line[3] });
        }

        [Fact]
        public void MinibarDocumentChangesAQuantityAndTheStockIssued()
        {
            Start();
            Open(2, 4);
            device.Do("tap ecFilter/0", "tap btnSearch", "item gridControl 0", "menu Засах", "item sfTabView 1", "tap lvSaleLine/0/btnQtyPlus");
            Assert.Equal(new[] { "3", "10,500", "12,500" }, Texts("lvSaleLine/0/txtQty", "lvSaleLine/0/txtAmount", "txtTotalAmount"));

            device.Do("tap btnSave");
            Assert.Equal("Амжилттай хадгаллаа.", device.Toast);
            Assert.Equal(10500.0, Convert.ToDouble(server.Value("SELECT Amount FROM MinibarLine WHERE DocumentPkId = 9102 AND ItemId = 'D003'")));
            Assert.Equal(3.0, Convert.ToDouble(server.Value("SELECT SUM(OutQty) FROM InventoryLine WHERE DocumentPkId = 9102 AND ItemPkId = (SELECT PkId FROM Item WHERE Id = 'D003')")));
            // the document keeps its own number and date, not its stay's
            Assert.Equal("MB-0001 " + DateTime.Today.ToString("yyyy-MM-dd"), server.Value("SELECT DocumentNumber || ' ' || date(DocumentDate) FROM Document WHERE PkId = 9102"));
        }

        [Fact]
        public void LaundryDocumentIsListedWithTodaysLaundry()
        {
            Start();
            Open(2, 2);
            Assert.Equal("LD-0001", Text("lvItems/0/txtDocumentNumber"));
            device.Do("tap lvItems/0", "item sfTabView 1");
            Assert.Equal("Цамц угаах", Text("lvSaleLine/0/txtName"));

            device.Do("back", "tap btnAdd");
            Lookup("cdeRoom", 0);
            device.Do("item sfTabView 1", "tap btnAddNew", "tap listView/1", "tap btnSelect", "tap btnSave");
            Assert.Equal("Амжилттай хадгаллаа.", device.Toast);
            Assert.Equal(8000.0, Convert.ToDouble(server.Value("SELECT SUM(Amount) FROM LaundryLine WHERE RoomPkId = 1 AND HotelServiceId = 'L02' AND DocumentPkId NOT IN (9103, 9104)")));
            Assert.Equal("Костюм цэвэрлэх", server.Value("SELECT HotelServiceName FROM LaundryLine WHERE RoomPkId = 1 AND DocumentPkId NOT IN (9103, 9104)"));
        }

        [Fact]
        public void ServiceListsShowTheDaysDocumentsAndLinesByServiceAndItem()
        {
            Start();
            Open(2, 0);
            device.Do("tap ecFilter/0", "tap btnRefresh");
            Assert.Equal(new[] { "RS-0001", "50,000" }, Texts("lvItems/0/txtDocumentNumber", "lvItems/0/txtAmount"));
            device.Do("back", "item gridControl 1");
            Assert.Equal(new[] { "MB-0001", "9,000" }, Texts("lvItems/0/txtDocumentNumber", "lvItems/0/txtAmount"));
            device.Do("back", "item gridControl 6", "tap ecFilter/0", "tap btnSelect");
            Assert.True(Shows("| 101 | Өглөөний цай өрөөнд | 2 | 25,000 | 50,000"));
            device.Do("back", "item gridControl 7", "tap ecFilter/0", "tap btnRefresh");
            Assert.True(Shows("| 101 | Рашаан ус 0.5л | 1 | 2,000 | 2,000"));
            device.Do("back", "item gridControl 8", "tap ecFilter/0", "tap btnSelect");
            Assert.True(Shows("| 103 | Цамц угаах | 3 | 5,000 | 15,000"));
        }

        [Fact]
        public void HouseKeepingChangesARoomsStatusAndKeepsItsHistory()
        {
            Start();
            Open(3, 0);
            Assert.Equal(new[] { "102", "Бохир" }, Texts("lvRoom/1/txtRoom", "lvRoom/1/txtHouseKeepingStatus"));

            device.Do("tap lvRoom/1", "tap btnChangeStatus", "tap btnP");
            Assert.Equal("Цэвэрлэгээний төлөв амжилттай солигдлоо.", device.Toast);
            Assert.Equal(3L, server.Value("SELECT HouseKeepingStatusPkId FROM Room WHERE PkId = 2"));
            Assert.NotNull(server.Value("SELECT EndDate FROM HouseKeepingStatusInfo WHERE PkId = 3"));

            device.Do("back", "item gridControl 0");
            Assert.Equal(new[] { "Эхэлсэн", "Administrator" }, Texts("lvRoom/1/txtHouseKeepingStatus", "lvRoom/1/txtCleanedBy"));
            device.Do("back", "item gridControl 1", "tap ecFilter/0", "tap btnSelect");
            Assert.True(Shows("Administrator"));
        }

        [Fact]
        public void RoomMonitoringOpensARoomsStayGuestsAndServices()
        {
            Start();
            Open(1, 4);
            Assert.True(Shows("[2] А блок | 1 давхар | Стандарт | 102 | Сул | Бохир"));

            device.Do("double gridControl 1");
            Assert.Equal("3", Text("txtTotalDay"));
            device.Do("item sfTabView 1");
            Assert.True(Shows("Tanaka Yuki |  | JP"));
            device.Do("item sfTabView 2");
            Assert.True(Shows("[1] Өрөөний үйлчилгээ | 50,000"));
            device.Do("double gridControlService 0");
            Assert.True(Shows("MB-0001 | " + DateTime.Today.ToString("yyyy/MM/dd") + " | Кока кола 0.5л | 2 | 3,500 | 7,000"));
        }

        [Fact]
        public void ReceptionDashboardMarksTheMonthsStaysAndBookings()
        {
            Start();
            Open(1, 6);
            // today's column: room 101 with guests (red), 102 booked from today (orange), 201 free
            var rooms = device.Find<SfDataGrid>("gridControl").View.Records.Select(r => (ReceptionDashboardModel)r.Data).ToArray();
            var today = typeof(ReceptionDashboardModel).GetProperty("Day" + DateTime.Today.Day);
            Assert.Equal(new[] { "101", "102", "201" }, new[] { rooms[0].RoomId, rooms[1].RoomId, rooms[3].RoomId });
            Assert.Equal(new[] { "#E53935/CI-0001", "#FB8C00/BK-0001" }, new[] { today.GetValue(rooms[0]), today.GetValue(rooms[1]) });
            Assert.True(string.IsNullOrEmpty((string)today.GetValue(rooms[3])));
        }

        [Fact]
        public void DashboardsChartTheDaysSales()
        {
            Start();
            device.Do("item lvMenu 4");
            var expected = new (string Chart, (object, double)[] Points)[]
            {
                ("barChartMinibar", new (object, double)[] { ("Кока кола 0.5л", 7000), ("Рашаан ус 0.5л", 2000) }),
                ("barChartMinibar", new (object, double)[] { ("Цамц угаах", 15000), ("Костюм цэвэрлэх", 8000) }),
                ("barChartMinibar", new (object, double)[] { ("Өглөөний цай өрөөнд", 50000) }),
                ("barChartTop10ByAmt", new (object, double)[] { ("103", 300000), ("101", 140000) }),
                ("barChartByRoom", new (object, double)[] { ("101", 140000), ("103", 300000) }),
                ("barChartSaleByDay", new (object, double)[] { (DateTime.Today.Day, 440000) }),
                ("barChartGuestByCountry", new (object, double)[] { ("АНУ", 1), ("Монгол", 1), ("Япон", 1) }),
                ("barChartRoomUsageByType", new (object, double)[] { ("Люкс", 50), ("Стандарт", 25) }),
            };
            for (int i = 0; i < expected.Length; i++)
            {
                device.Do("item gridControl " + i, "tap ecFilter/0", "tap btnFilter");
                Assert.Equal(expected[i].Points, Points(expected[i].Chart));
                device.Do("back");
            }
        }

        [Fact]
        public void ReportsListTheDaysServicesWithTheirTotals()
        {
            Start();
            device.Do("item lvMenu 5");
            var expected = new[] { "Σ Нийт:  3 5,500 9,000", "Σ Нийт:  4 13,000 23,000", "Σ Нийт:  2 25,000 50,000" };
            for (int i = 0; i < expected.Length; i++)
            {
                device.Do("item gridControl " + i, "tap ecFilter/0", "tap btnFilter");
                Assert.True(Shows(expected[i]), device.Screen());
                device.Do("back");
            }
        }

        [Fact]
        public void ReferenceEntryFormAddsABlock()
        {
            Start();
            Open(6, 3);
            Assert.True(Shows("Σ Нийт : 2"));

            device.Do("menu Нэмэх", "type txtId B", "type txtName Б блок", "tap btnSave");
            Assert.Equal("Б блок", server.Value("SELECT Name FROM HotelBlock WHERE Id = 'B'"));
            device.Do("menu Сэргээх");
            Assert.True(Shows("[2] B | Б блок"));

            // an item: the item lists still load, the minibar's picker too
            device.Do("back", "item gridControl 7", "menu Нэмэх", "type txtId D009", "type txtName Жүүс 1л", "tap btnSave", "menu Сэргээх");
            Assert.Equal("D009", Text("listView/13/txtItemId"));
            device.Do("back", "back");
            Open(2, 4);
            device.Do("menu Шинэ");
            Lookup("cdeRoom", 0);
            device.Do("item sfTabView 1", "tap btnAddNew");
            Assert.Equal("D009", Text("lvItems/13/txtItemId"));
        }
    }
}
