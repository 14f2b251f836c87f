using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Preferences;
using Android.Widget;
using AndroidHost;
using SolmeVik.Droid.UI;
using SolmeVik.RetailMobile.BusinessLogic;
using SolmeVik.RetailMobile.Entity;
using SolmeVik.RetailMobile.Entity.Business;
using Solmevik.Fenvotro.Java;
using Syncfusion.SfDataGrid;
using Xunit;

namespace SolmeVik.Tests.Retail
{
    /// <summary>
    /// The Retail app's jobs through its screens, each from the app's start as a cashier (RetailServerFixture.StartApp) on
    /// the main store's POS, against a fresh server stand-in with the default data: admin (Administrators, Sequence 1) or
    /// user (Users, Sequence 2). Sales of the data: 1001 and 1002 admin's of yesterday, 2001 user's of today.
    /// </summary>
    public sealed class RetailAppTests : IDisposable
    {
        private readonly RetailServerFixture server = new RetailServerFixture();
        private Device device;

        public void Dispose()
        {
            device?.Dispose();
            server.Dispose();
        }

        private void Start(string user = "admin", bool configured = true, bool fresh = true)
        {
            device?.Dispose();
            device = server.StartApp(user, configured, fresh);
        }

        private string Text(string target) => device.Find<TextView>(target).Text;

        private string[] Rows(string target, string child = null) =>
            Enumerable.Range(0, device.Find<AdapterView>(target).Count).Select(i => Text(target + "/" + i + (child == null ? "" : "/" + child))).ToArray();

        private T[] GridRows<T>(string target) => device.Find<SfDataGrid>(target).View.Records.Select(r => (T)r.Data).ToArray();

        private static string Amount(decimal amount) => string.Format("{0:##,##0.##}", amount);

        /// <summary>Waits for a slow server until a report's grid has its rows.</summary>
        private void Loaded(string grid)
        {
            for (var end = DateTime.Now.AddSeconds(10); device.Find<SfDataGrid>(grid).View == null && DateTime.Now < end;)
                System.Threading.Thread.Sleep(100);
        }

        /// <summary>Chooses a lookup's row in its list (a user's pause first: the lookup opens once a second).</summary>
        private void Pick(string lookup, int row)
        {
            CodeEdit.LastCodeEditShowList = DateTime.MinValue;
            device.Do("tap " + lookup + "/1/0", "item gridControl " + row, "menu Сонгох");
        }

        /// <summary>Adds items to the sale (or with another button, the order sheet) from the item list, by their rows.</summary>
        private void AddItems(string button, params int[] rows)
        {
            foreach (var row in rows)
                device.Do("tap " + button, "item gridControl " + row, "menu Сонгох");
        }

        /// <summary>The settings screen: the paired printer chosen and the bill designs downloaded.</summary>
        private void ChoosePrinterAndDownloadBillDesigns()
        {
            device.Do("pair 00:11:22:AA:BB:CC MPT-II", "item lvMenu 5", "tap btnRefreshPrinter", "swipe gridControl 0", "button Сонгох",
                      "button Загвар татах", "back");
        }

        [Fact]
        public void TheAppStartsAtItsLoginAndOpensItsMenusAfterSignIn()
        {
            device = server.StartApp(null);
            Assert.Contains("(LoginActivity)", device.Screen());

            device.Session("user", "user");
            Assert.Contains("(MainActivity)", device.Screen());
            Assert.Equal(new[] { "Борлуулалт", "Захиалгын хуудас", "Тайлан", "Бараа", "Лавлах", "Тохиргоо", "Нүүр" }, Rows("lvMenu"));
            // the tax settings of the server reached the bill rules
            Assert.True(SolmeVik.FENVOTRO.POS.BillUtils.IsCityTaxPayer);
            Assert.Equal(10m, SolmeVik.FENVOTRO.POS.BillUtils.VatPercent);
        }

        [Fact]
        public void ConfigurationChoosesTheStoreItsPOSAndBillDesignAndDownloadsThePOSData()
        {
            Start(configured: false);
            device.Do("item lvMenu 5");
            Pick("cdeStore", 1);
            CodeEdit.LastCodeEditShowList = DateTime.MinValue;
            device.Do("tap cdePOS/1/0");
            Assert.Equal(new[] { "RP02" }, GridRows<POS>("gridControl").Select(p => p.Id));
            device.Do("item gridControl 0", "menu Сонгох");
            Pick("cdeSaleBillDesign", 0);
            device.Do("item spPrinterModel 4", "item spPrintCount 1", "check chkIsUseCustomer", "button Лавлах татах", "button Загвар татах");

            var preferences = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            Assert.Equal((2L, 32L, 1L, "WOOSIM", 2, true), (preferences.GetLong("StorePkId", 0), preferences.GetLong("POSPkId", 0),
                preferences.GetLong("SaleBillDesignPkId", 0), preferences.GetString("PrinterModel", null), preferences.GetInt("PrintCount", 0),
                preferences.GetBoolean("UseCustomer", false)));
            Assert.Equal(2, GeneralConfiguration.RetailPkId);
            Assert.Equal("RP02", ConfigModel.POS.Single().Id);
            Assert.Equal(11, LocalDatabase.PortableBillDesigns.Count);
            Assert.Equal("Загвар татаж дууслаа.", device.Toast);
        }

        [Fact]
        public void APairedPrinterIsChosenAndPrintsTheTestPage()
        {
            Start();
            device.Do("pair 00:11:22:AA:BB:CC MPT-II", "item lvMenu 5", "tap btnRefreshPrinter");
            Assert.Contains("[0] MPT-II | 00:11:22:AA:BB:CC", device.Screen());

            device.Do("swipe gridControl 0", "button Сонгох");
            Assert.Equal("00:11:22:AA:BB:CC", Text("txtPrinter"));
            device.Do("tap btnTestPrint");
            var job = JavaPrintUtils.Printed.Last();
            Assert.Equal("00:11:22:AA:BB:CC", job.Printer);
            Assert.Equal("Test ==> BEGIN", job.Lines[0].LineText);
            Assert.True(job.Lines.Single(l => l.IsQrCode).LineText.Length > 0);
        }

        [Fact]
        public void ACashSaleIsPricedDiscountedTaxedSavedAndItsBillPrinted()
        {
            Start();
            ChoosePrinterAndDownloadBillDesigns();
            device.Do("item lvMenu 0", "menu Шинэ");
            Assert.Equal("1001", Text("txtDocumentNumber"));

            // bread at the store's channel price, water with its own 10 % rounded to 50, beer with city tax on top
            device.Do("item sfTabView 1");
            AddItems("btnAdd", 0, 4, 3);
            Assert.Equal(new[] { "Үнэ: 2,600", "Үнэ: 1,100", "Үнэ: 4,500" }, Rows("lvSaleLine", "txtPrice"));
            Assert.Equal((Amount(8300), Amount(100), Amount(745.45m), Amount(40.91m), Amount(8241)),
                         (Text("txtItemTotalAmount"), Text("txtItemDiscount"), Text("txtItemTotalVat"), Text("txtItemTotalCityTax"), Text("txtItemPayAmount")));

            // the dialog's keys: digits grouped as typed, the dot and a decimal after it
            device.Do("item sfTabView 2", "tap llCash", "button C", "button 1", "button 0", "button 000", "button .", "button 5");
            Assert.Equal("10,000.5", Text("etCashPayment"));
            device.Do("type etCashPayment 10000", "button Батлах");
            Assert.Equal((Amount(0), Amount(1759)), (Text("txtPayAmount"), Text("txtChangeAmount")));
            device.Do("tap save");

            var bill = JavaPrintUtils.Printed.Last();
            Assert.Equal("00:11:22:AA:BB:CC", bill.Printer);
            Assert.Contains(bill.Lines, l => l.LineText.StartsWith("Талх") && l.LineText.EndsWith("2,600"));
            Assert.Contains(bill.Lines, l => l.LineText.StartsWith("Нийт дvн:") && l.LineText.EndsWith("8,241"));

            var pkId = server.Value("SELECT DocumentPkId FROM SaleHeader WHERE BillNumber = 1001 AND date(DocumentDate) = date('now', 'localtime')");
            Assert.Equal("admin 1 31 8241 0 0", server.Row($"SELECT CreatedBy, RetailPkId, POSPkId, CAST(CashAmount AS INTEGER), BankAmount, LoanAmount FROM SaleHeader WHERE DocumentPkId = {pkId}"));
            Assert.Equal("CASH 8241 1759", server.Row($"SELECT PaymentType, Amount, ChangeAmount FROM SalePaymentLine WHERE DocumentPkId = {pkId}"));
            Assert.Equal(3L, server.Value($"SELECT COUNT(*) FROM SaleLine WHERE DocumentPkId = {pkId}"));
            // the stock went out of the store
            Assert.Equal(1m, Convert.ToDecimal(server.Value("SELECT EndQty FROM ItemEndQty WHERE WarehousePkId = 1 AND ItemPkId = 5")));
            // the cash-bill report counts today's two cash bills
            device.Do("back", "item lvMenu 2", "item gridControl 10");
            Loaded("gridControl");
            Assert.Contains($"Бэлэн | {Amount(18241)} | 0 | 2", device.Screen());
        }

        [Fact]
        public void ASaleIsPaidByBankAndLoanAndRegisteredForTheEReceipt()
        {
            Start("user");
            device.Do("item lvMenu 0", "menu Шинэ");
            // the cashier's numbers follow his sequence: 2001 was his today
            Assert.Equal("2002", Text("txtDocumentNumber"));

            // milk at the price of the store channel's parent, apples at their own sale price
            device.Do("item sfTabView 1");
            AddItems("btnAdd", 1, 2);
            Assert.Equal(new[] { "Үнэ: 4,000", "Үнэ: 6,000" }, Rows("lvSaleLine", "txtPrice"));
            device.Do("item sfTabView 2", "tap llBank");
            Assert.Equal(new[] { "Хаан банк", "Голомт банк" }, Rows("lvBankPayment", "txtBankName"));
            device.Do("type lvBankPayment/0/etBankAmount 4000", "button Батлах", "tap llLoan");
            Assert.Equal(Amount(6000), Text("etLoanPayment"));
            Pick("cdeLoanCustomer", 5);
            device.Do("button Батлах", "item sfTabView 0", "check chkHasEbarimt", "tap save");
            device.Do("check rgbOrganization", "type txtRegNo 2765432", "tap btnSearch", "tap btnOK");

            var pkId = server.Value("SELECT DocumentPkId FROM SaleHeader WHERE BillNumber = 2002");
            Assert.Equal("user 12 4000 6000 3 2765432", server.Row("SELECT CreatedBy, CustomerPkId, CAST(BankAmount AS INTEGER), CAST(LoanAmount AS INTEGER)," +
                                                                  $" TaxCustomerType, TaxCustomerId FROM SaleHeader WHERE DocumentPkId = {pkId}"));
            Assert.Matches("^05123456[0-9]{8}002002$", (string)server.Value($"SELECT TaxBillNo FROM SaleHeader WHERE DocumentPkId = {pkId}"));
            Assert.Equal("BANK 1 - 4000 | LOAN - 12 6000", string.Join(" | ", server.Server.Query(
                $"SELECT PaymentType, IFNULL(BankPkId, '-'), IFNULL(CustomerPkId, '-'), CAST(Amount AS INTEGER) FROM SalePaymentLine WHERE DocumentPkId = {pkId} ORDER BY PaymentType")
                .Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray))));
        }

        [Fact]
        public void ASaleOfAProductIssuesItsMaterials()
        {
            Start();
            // the breakfast set is made of a bread and a milk
            device.Do("item lvMenu 0", "menu Шинэ", "item sfTabView 1");
            AddItems("btnAdd", 6);
            device.Do("item sfTabView 2", "tap llCash", "button Батлах", "tap save");

            Assert.Equal("1 7 1 | 2 7 1", string.Join(" | ", server.Server.Query(
                "SELECT ItemPkId, ProductPkId, CAST(OutQty AS INTEGER) FROM InventoryLine WHERE DocumentPkId =" +
                " (SELECT DocumentPkId FROM SaleHeader WHERE BillNumber = 1001 AND date(DocumentDate) = date('now', 'localtime')) ORDER BY ItemPkId")
                .Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray))));
        }

        [Fact]
        public void ADiscountAmountIsSharedByTheLinesAndADeletedLineLeavesThePayment()
        {
            Start();
            device.Do("item lvMenu 0", "menu Шинэ", "item sfTabView 1");
            AddItems("btnAdd", 1, 2);
            device.Do("item sfTabView 2", "tap llDiscount", "type etDiscountByAmount 1000", "tap btnDiscountConfirm");
            Assert.Equal((Amount(1000), Amount(9000)), (Text("lvPaymentLine/0/txtPaymentAmount"), Text("txtPayAmount")));

            // paid in cash, then the apples taken off: the milk's 3,600 is what is paid
            device.Do("tap llCash", "button Батлах", "item sfTabView 1", "tap lvSaleLine/1/llDocumentRow", "tap lvSaleLine/1/btDelete", "button Тийм", "item sfTabView 2");
            Assert.Equal((Amount(0), Amount(5400)), (Text("txtPayAmount"), Text("txtChangeAmount")));
            device.Do("tap save");
            Assert.Equal("3600 5400", server.Row("SELECT CAST(Amount AS INTEGER), CAST(ChangeAmount AS INTEGER) FROM SalePaymentLine" +
                                                 " WHERE DocumentPkId = (SELECT DocumentPkId FROM SaleHeader WHERE BillNumber = 1001 AND date(DocumentDate) = date('now', 'localtime'))"));
        }

        [Fact]
        public void ASaleWantsItemsAFullPaymentAndTheStock()
        {
            Start();
            device.Do("item lvMenu 0", "menu Шинэ", "tap save");
            Assert.Equal("Бараа сонгоогүй байна!", Text("tvMessage"));

            // three bottles of water, of which the store holds two
            device.Do("button Хаах", "item sfTabView 1");
            AddItems("btnAdd", 4, 4, 4);
            device.Do("tap save");
            Assert.Equal("Төлбөрөө бүрэн төлнө үү!", Text("tvMessage"));

            device.Do("button Хаах", "item sfTabView 2", "tap llCash", "button Батлах", "tap save");
            Assert.Equal("Үлдэгдэл хүрэлцэхгүй байна: Цэвэр ус 0.5л (2)", device.Toast);
            Assert.Equal(0L, server.Value("SELECT COUNT(*) FROM SaleHeader WHERE date(DocumentDate) = date('now', 'localtime') AND CashierPkId = 1"));
        }

        [Fact]
        public void TheSaleListShowsASaleAndDeletesOne()
        {
            Start();
            device.Do("item lvMenu 0", "menu Сэргээх");
            Assert.Equal(new[] { "1001", "1002", "2001" }, GridRows<SaleDocumentListModel>("gridControl").Select(s => s.DocumentNumber));

            // a saved sale opens to be looked at only
            device.Do("item gridControl 2", "menu Засах", "item sfTabView 1");
            Assert.Equal(new[] { "I001 - Талх", "I003 - Алим" }, Rows("lvSaleLine", "txtItem"));
            Assert.DoesNotContain("#save", device.Screen());
            device.Do("item sfTabView 2");
            Assert.Equal(new[] { Amount(10000), Amount(6800), "Их Дэлгүүр ХХК" }, Rows("lvPaymentLine", "txtPaymentAmount"));

            device.Do("back", "item gridControl 0", "menu Устгах", "button Тийм");
            Assert.Equal(new[] { "1002", "2001" }, GridRows<SaleDocumentListModel>("gridControl").Select(s => s.DocumentNumber));
            Assert.Equal(0L, server.Value("SELECT (SELECT COUNT(*) FROM SaleHeader WHERE DocumentPkId = 9001) + (SELECT COUNT(*) FROM SaleLine WHERE DocumentPkId = 9001)" +
                                          " + (SELECT COUNT(*) FROM InventoryLine WHERE DocumentPkId = 9001) + (SELECT COUNT(*) FROM Document WHERE PkId = 9001)"));

            // a cashier may not delete
            Start("user");
            device.Do("item lvMenu 0");
            Assert.DoesNotContain("Устгах", device.Screen());
        }

        [Fact]
        public void AnOrderSheetIsCreatedChangedAndDeleted()
        {
            Start();
            device.Do("item lvMenu 1", "menu Шинэ");
            Assert.Equal("S01-Төв дэлгүүр", Text("cdeWarehouse/0"));
            Pick("cdeCustomer", 7);
            device.Do("item sfTabView 1");
            AddItems("btnAddNew", 1, 0);
            device.Do("type lvData/0/etQty 12", "tap btnSave");
            var pkId = GridRows<OrderSheetDocumentListModel>("gridControl").Single().DocumentPkId;
            Assert.Equal("1 14 I001 1 | 1 14 I002 12", Lines(pkId));

            // one more milk, no bread, chocolate added
            device.Do("item gridControl 0", "menu Засах", "item sfTabView 1", "tap lvData/0/btnPlus", "tap lvData/1/imgReceipt", "button Тийм");
            AddItems("btnAddNew", 7);
            device.Do("tap btnSave");
            Assert.Equal(14m, GridRows<OrderSheetDocumentListModel>("gridControl").Single().TotalQty);
            Assert.Equal("1 14 I002 13 | 1 14 I008 1", Lines(pkId));

            device.Do("item gridControl 0", "menu Устгах", "button Тийм");
            Assert.Empty(GridRows<OrderSheetDocumentListModel>("gridControl"));
            Assert.Equal(0L, server.Value($"SELECT COUNT(*) FROM BaseOrderSheetLine WHERE DocumentPkId = {pkId}"));
        }

        private string Lines(long pkId) => string.Join(" | ", server.Server.Query(
            "SELECT h.WarehousePkId, h.CustomerPkId, l.ItemId, CAST(l.Qty AS INTEGER) FROM BaseOrderSheetHeader h" +
            $" JOIN BaseOrderSheetLine l ON l.DocumentPkId = h.DocumentPkId WHERE h.DocumentPkId = {pkId} ORDER BY l.ItemId")
            .Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray)));

        [Fact]
        public void TheReportsSumTheSalesOfTheWeekByTheirKeys()
        {
            Start();
            device.Do("item lvMenu 2");
            string Report(int row, string grid = "gridControl")
            {
                device.Do("item gridControl " + row);
                Loaded(grid);
                var rows = string.Join(" | ", GridRows<SaleReportModel>(grid).Select(r =>
                    (r.DocumentDate != default ? r.DocumentDate.ToString("MM-dd") : "") + r.SellerName + r.CashierName + r.ItemId
                    + r.DepartmentName + r.PaymentType + " " + Amount(r.Qty) + " " + Amount(r.Amount)));
                device.Do("back");
                return rows;
            }

            string Day(int days) => DateTime.Today.AddDays(days).ToString("MM-dd");
            Assert.Equal($"{Day(-1)} 11 {Amount(38845.45m)} | {Day(0)} {Amount(4.5m)} {Amount(16800)}", Report(0));
            Assert.Equal($"Болд 8 {Amount(29645.45m)} | Сараа {Amount(7.5m)} {Amount(26000)}", Report(2));
            Assert.Equal($"Administrator 11 {Amount(38845.45m)} | Bat Dorj {Amount(4.5m)} {Amount(16800)}", Report(4, "gridcontrol"));
            Assert.Equal($"I001 5 {Amount(13000)} | I002 1 {Amount(4000)} | I003 {Amount(1.5m)} {Amount(9000)} | I004 6 {Amount(27245.45m)} | I005 2 {Amount(2400)}",
                         Report(6, "gridcontrol"));
            Assert.Equal($"Хүнсний тасаг {Amount(7.5m)} {Amount(26000)} | Ундааны тасаг 8 {Amount(29645.45m)}", Report(9));
            // by month, hour, customer, store and brand too, each sums the week's sales
            decimal Total(int row, string grid)
            {
                device.Do("item gridControl " + row);
                Loaded(grid);
                var total = GridRows<SaleReportModel>(grid).Sum(r => r.Amount);
                device.Do("back");
                return Math.Round(total, 2);
            }
            Assert.All(new[] { (1, "gridControl"), (3, "gridControl"), (5, "gridcontrol"), (7, "gridcontrol"), (8, "gridControl") },
                       r => Assert.Equal(55645.45m, Total(r.Item1, r.Item2)));
            // the bills by payment type, and the store's items in stock that did not sell
            Assert.Equal($"{Day(-1)}Банк 0 {Amount(29645.45m)} | {Day(-1)}Бэлэн 0 {Amount(9200)} | {Day(0)}Бэлэн 0 {Amount(10000)} | {Day(0)}Зээл 0 {Amount(6800)}", Report(10));
            Assert.Equal("I008 8 0", Report(11));

            device.Do("item gridControl 12");
            Loaded("gridControl");
            Assert.Contains("Σ Нийт дүн : " + Amount(1143000), device.Screen());
        }

        [Fact]
        public void StockControlCountsTheItemsByTheirStatusAndListsThem()
        {
            Start();
            device.Do("item lvMenu 3", "item gridControl 3", "tap expandableControlChooseType/0", "tap buttonShow");
            Assert.Equal(new[] { "1", "1", "1", "1" }, new[] { "textViewFinishedItem", "textViewMinQtyItem", "textViewAlertQtyItem", "textViewMaxQtyItem" }.Select(Text));

            device.Do("tap linearLayoutMinQty");
            Assert.Equal("Цэвэр ус 0.5л 2", string.Join(" | ", GridRows<ItemResourceModel>("ItemBalanceByQtyGridControl").Select(r => r.Name + " " + r.EndQty)));
            device.Do("back", "tap linearLayoutMaxQty");
            Assert.Equal("Сүү 1л 29", string.Join(" | ", GridRows<ItemResourceModel>("ItemBalanceByQtyGridControl").Select(r => r.Name + " " + r.EndQty)));
        }

        [Fact]
        public void AnItemIsFoundByItsBrandOrItsBarcodeWithItsStockAndPrices()
        {
            Start();
            device.Do("item lvMenu 3", "item gridControl 0", "check rbBrand");
            Assert.Equal(new[] { "KHARAA - Хараа", "SUU - Сүү", "TCH - Талх Чихэр" }, Rows("lvItemFilter", "txtName"));
            Assert.Equal(new[] { "1", "1", "3" }, Rows("lvItemFilter", "txtItemCount"));

            device.Do("item lvItemFilter 2");
            Assert.Equal(new[] { "Талх", "Өглөөний цай багц", "Шоколад" }, Rows("lvItem", "txtItemName"));
            device.Do("item lvItem 0");
            Assert.Equal(new[] { "S01 - Төв дэлгүүр", "S02 - Зайсан салбар", "W01 - Төв агуулах" }, Rows("lvWarehouseBalance", "txtWarehouse"));
            Assert.Equal("265", Text("txtTotalEndQty"));

            device.Do("back", "back", "back", "item gridControl 1", "type sbeSearch/0/0 8650001000042", "tap sbeSearch/1/0", "item sfTabView 1");
            Assert.Equal(("I004", "Хараа пиво 0.5л"), (Text("txtItemId"), Text("txtItemName")));
            Assert.Equal(new[] { "RETAIL - Жижиглэн үнэ" }, Rows("lvItemPrice", "txtItemPriceChannel"));

            device.Do("type sbeSearch/0/0 999", "tap sbeSearch/1/0");
            Assert.Equal("Бараа олдсонгүй!", Text("tvMessage"));
        }

        [Fact]
        public void APriceListShowsItsChannelsPricesOfToday()
        {
            Start();
            device.Do("item lvMenu 3", "item gridControl 2");
            Assert.Equal(new[] { "1", "3", "1" }, Rows("lvItemPriceChannel", "txtItemCount"));

            device.Do("item lvItemPriceChannel 1");
            // bread's price of tomorrow is not yet in force
            Assert.Equal(new[] { "Худалдах үнэ: 2,600", "Худалдах үнэ: 4,500", "Худалдах үнэ: 1,200" }, Rows("lvItemPrice", "txtSalePrice"));
            Assert.Equal("Бөөний үнэ: 2,400", Text("lvItemPrice/0/txtWholePrice"));
            device.Do("item lvItemPrice 1");
            Assert.Equal("I004", Text("txtItemId"));
        }

        [Fact]
        public void TheReferenceListsShowTheirRowsAndACustomerIsAddedAndChanged()
        {
            Start();
            device.Do("item lvMenu 4");
            int Count(int row)
            {
                device.Do("item gridControl " + row);
                var count = device.Find<SfDataGrid>("gridControl").View.Records.Count;
                device.Do("back");
                return count;
            }
            Assert.Equal(new[] { 3, 3, 2, 3, 4, 1, 2 }, new[] { 2, 3, 4, 6, 7, 9, 10 }.Select(Count));

            device.Do("item gridControl 0", "menu Нэмэх", "type txtId C003", "type txtName Дорж", "check rbPerson", "type txtPhoneNumber 88001122", "tap btnSave");
            Assert.Equal("Харилцагчийн бүлэг сонгоно уу!", device.Toast);
            Pick("cdeCustomerGroup", 0);
            device.Do("tap btnSave");
            Assert.Equal("Дорж P 88001122 1", server.Row("SELECT Name, IsCitizen, Mobile, CustomerGroupPkId FROM Customer WHERE Id = 'C003'"));

            device.Do("menu Сэргээх", "item gridControl 8", "menu Засах", "type txtName Дорж Бат", "check rbOrganization", "tap btnSave");
            Assert.Equal("Дорж Бат O", server.Row("SELECT Name, IsCitizen FROM Customer WHERE Id = 'C003'"));
        }

        [Fact]
        public void ThePOSDataIsKeptOfflineUntilItIsDownloadedAgain()
        {
            Start();
            Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "infodata.xml")));
            server.Server.Query("UPDATE ItemPrice SET Price = 2800 WHERE PkId = 1");

            // a new start works from the kept data
            Start(fresh: false);
            device.Do("item lvMenu 0", "menu Шинэ", "item sfTabView 1");
            AddItems("btnAdd", 0);
            Assert.Equal("Үнэ: 2,600", Text("lvSaleLine/0/txtPrice"));

            device.Do("back", "back", "item lvMenu 5", "button Лавлах татах", "back", "item lvMenu 0", "menu Шинэ", "item sfTabView 1");
            AddItems("btnAdd", 0);
            Assert.Equal("Үнэ: 2,800", Text("lvSaleLine/0/txtPrice"));
        }
    }
}
