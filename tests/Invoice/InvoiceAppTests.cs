using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.StandIn;
using Android.Widget;
using AndroidHost;
using Com.Syncfusion.Charts;
using SolmeVik.Droid.Controls;
using Newtonsoft.Json;
using SolmeVik.InvoiceMobile;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using Xunit;

namespace SolmeVik.Tests.Invoice
{
    /// <summary>
    /// The Invoice app's jobs through its screens, each from the app's start against a fresh server stand-in with the
    /// default data: admin keeps Солмевик ХХК's invoices (101, 102 unpaid today, 103 overdue, 104 paid, 105 cancelled),
    /// user Номин Трейд ХХК's, which sends Солмевик 201 (new), 202 (overdue), 203 (paid) and 204 (refused).
    /// </summary>
    public sealed class InvoiceAppTests : IDisposable
    {
        private readonly InvoiceServerFixture server = new InvoiceServerFixture();
        private Device device;

        public void Dispose()
        {
            device?.Dispose();
            server.Dispose();
        }

        private void Start(string user, string password = null)
        {
            device?.Dispose();
            device = server.StartApp(user, password);
        }

        private string Text(string target) => device.Find<TextView>(target).Text;

        /// <summary>A picture on this computer, for the phone's picker.</summary>
        private static readonly string Picture = Path.Combine(AppContext.BaseDirectory, "data", "pictures", "admin.png");

        /// <summary>
        /// Reads one child's text from each row the adapter view holds, in order.
        /// </summary>
        private string[] Rows(string target, string child) =>
            Enumerable.Range(0, device.Find<AdapterView>(target).Count).Select(i => Text(target + "/" + i + "/" + child)).ToArray();

        /// <summary>Opens a lookup's list: a code edit opens a list at most once a second.</summary>
        private void Lookup(string codeEdit)
        {
            // 1.1 s is past the one-second gap since the previous opening.
            Thread.Sleep(1100);
            device.Do("tap " + codeEdit + "/1/0");
        }

        /// <summary>The login screen asks the server in the background whether it offers sign-up and recovery.</summary>
        private void WaitForLoginLinks()
        {
            // The wait is at most 50 × 100 ms = 5 s. The links appear once the server has
            // answered.
            for (int i = 0; i < 50 && !device.Screen().Contains("#resetPasswordButton"); i++)
                Thread.Sleep(100);
        }

        /// <summary>
        /// An error dialog would put this title into the screen dump.
        /// </summary>
        private void NoError() => Assert.DoesNotContain("\"Алдаа\"", device.Screen());

        private static string Today(int days = 0) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

        /// <summary>The number Document/GetNextDocumentNumber gives after this year's invoices and n more.</summary>
        private string Number(int n = 0) => $"IssuedInvoice-{DateTime.Today.Year}-" + ((long)server.Value(
            "SELECT COUNT(*) FROM Document WHERE DocumentType = 'IssuedInvoice' AND strftime('%Y', DocumentDate) = strftime('%Y', 'now', 'localtime')") + 1 + n).ToString("00000");

        [Fact]
        public void LoginOffersSignUpAndRecoveryAndOpensTheDashboardOfSentAndReceivedInvoices()
        {
            Start(null);
            WaitForLoginLinks();
            Assert.Equal("Бүртгүүлэх", Text("signupButton"));
            Assert.Equal("Нууц үг сэргээх", Text("resetPasswordButton"));

            device.Session("admin", "admin");
            NoError();
            // Issued and unpaid: 101 and 102 together 91 000, 103 overdue at 44 000, 104 paid, 105
            // cancelled.
            Assert.Equal(("2", "91,000"), (Text("txtTotalQty"), Text("txtTotalAmount")));
            Assert.Equal(("1", "44,000"), (Text("txtOFTotalQty"), Text("txtOFTotalAmount")));
            Assert.Equal(("1", "11,000"), (Text("txtPaidTotalQty"), Text("txtPaidTotalAmount")));
            Assert.Equal(("1", "22,000"), (Text("txtCancelledTotalQty"), Text("txtCancelledTotalAmount")));
            var pie = device.Find<SfChart>("pieChart").Series.Single().DataPoints;
            // On time: 2 (101, 102). Overdue: 1 (103).
            Assert.Equal(new[] { ("Хугацаандаа байгаа", 2.0), ("Хугацаа хэтэрсэн", 1.0) }, pie.Select(p => ((string)p.XValue, p.YValue)));

            device.Do("item sfTabView 1");
            // Received: 201 new, 202 overdue, 203 paid, 204 refused.
            Assert.Equal(("1", "33,000"), (Text("txtNewTotalQty"), Text("txtNewTotalAmount")));
            Assert.Equal(("1", "16,500"), (Text("txtRofTotalQty"), Text("txtRofTotalAmount")));
            Assert.Equal(("1", "8,800"), (Text("txtRPaidTotalQty"), Text("txtRPaidTotalAmount")));
            Assert.Equal(("1", "4,400"), (Text("txtRCancelledTotalQty"), Text("txtRCancelledTotalAmount")));
        }

        [Fact]
        public void TheProfileOpensFromTheMenuAndLeavesWithOneBack()
        {
            Start("admin");
            device.Do("menu Хэрэглэгчийн мэдээлэл");
            Assert.Equal("UserProfileActivity", device.Activity.GetType().Name);
            device.Do("back");
            Assert.Equal("MainActivity", device.Activity.GetType().Name);
        }

        [Fact]
        public void SignUpVerifiesThePhoneAndMakesTheUserAndHisOrganization()
        {
            Start(null);
            WaitForLoginLinks();
            device.Do("tap signupButton", "type txtPhone 99112233", "tap btnSubmit");
            // 99112233 belongs to an existing user, so sign-up stops at the phone.
            Assert.Equal("Энэ утасны дугаараар бүртгүүлсэн байна.", device.Toast);

            device.Do("type txtPhone 99001122", "tap btnSubmit");
            // The code sent to the phone is read from the server's table.
            var code = (string)server.Value("SELECT Code FROM VerificationRequest WHERE PhoneNumber = '99001122'");
            device.Do("type txtValidation " + code, "tap btnSubmit", "type txtRegistryNumber 6012345", "type txtCompanyName Алтай ХХК",
                      "type txtEmail info@altai.mn", "type txtPasswordNew altai1", "type txtPasswordConfirm altai1", "tap btnSubmit");
            // The organization is linked to the new user through UserPkId.
            Assert.Equal("Алтай ХХК 6012345 altai1", server.Value(
                "SELECT o.Name || ' ' || o.RegistryNumber || ' ' || u.Password FROM Organization o JOIN [User] u ON u.PkId = o.UserPkId WHERE o.Mobile = '99001122'"));

            // the login screen closed as the sign-up opened (NoHistory): the app starts again
            device.Launch();
            device.Session("99001122", "altai1");
            Assert.Equal("MainActivity", device.Activity.GetType().Name);
            // A new organization has no invoices.
            Assert.Equal(("0", "0"), (Text("txtTotalQty"), Text("txtTotalAmount")));
        }

        [Fact]
        public void PasswordRecoveryChecksThePhoneAndItsCodeThenSetsTheNewPassword()
        {
            Start(null);
            WaitForLoginLinks();
            device.Do("tap resetPasswordButton", "type txtPhone 99887700", "tap btnSubmit");
            Assert.Equal("Энэ утасны дугаараар бүртгэл олдсонгүй.", device.Toast);

            // A made-up code is refused. Only the stored code lets recovery go on.
            device.Do("type txtPhone 99112233", "tap btnSubmit", "type txtValidation 000000", "tap btnSubmit");
            Assert.Equal("Баталгаажуулах код буруу байна.", device.Toast);

            var code = (string)server.Value("SELECT Code FROM VerificationRequest WHERE PhoneNumber = '99112233'");
            device.Do("type txtValidation " + code, "tap btnSubmit", "type txtPasswordNew admin2", "type txtPasswordConfirm admin2", "tap btnSubmit");
            Assert.Equal("admin2", server.Value("SELECT Password FROM [User] WHERE Id = 'admin'"));
            device.Launch();
            device.Session("admin", "admin2");
            Assert.Equal("MainActivity", device.Activity.GetType().Name);
        }

        [Fact]
        public void NewInvoiceTakesItsCustomerItemsAndQuantitiesAndIsSavedNumberedWithItsVat()
        {
            Start("admin");
            var number = Number();
            device.Do("tap btnAdd");
            // Number() is read before the add, so it matches the unsaved form's number.
            Assert.Equal(number, Text("txtDocumentNumber"));

            // Checking a tax number fills in the customer's name.
            device.Do("type txtTaxCustomerId 2765432", "tap btnConfirm");
            Assert.Equal("Номин Трейд ХХК", Text("txtName"));
            device.Do("tap btnTaxIdSearch");
            Lookup("cdeCustomer");
            device.Do("tap listView/1", "tap btnSelect");
            Lookup("cdeEmployee");
            device.Do("tap btnSelect");
            Lookup("cdeBank");
            device.Do("tap btnSelect");
            // Row 1 of the customer list is 3344556.
            Assert.Equal("3344556-Говь ХХК", Text("cdeCustomer/0"));

            // the item is new: added from the item list, then chosen
            device.Do("item tabViewMainInvoice 1", "tap fab", "tap btnAdd", "type txtId P100", "type txtName Цаас A4",
                      "type txtSalePrice 12500", "tap btnSave", "tap listView/0", "tap btnSelect");
            // Opening the row shows its plus button. One tap makes the quantity 2.
            device.Do("tap lvItemLine/0/llDocumentRow", "tap lvItemLine/0/ibQtyPlus");
            Assert.Equal(("2", "25,000"), (Text("txtTotalQty"), Text("txtTotalAmount")));

            device.Do("tap btnSave");
            NoError();
            // VAT is inside the total at 10%: 25 000 / 11 = 2 272.73. The status is S, the due
            // date three days from today, the customer 2.
            Assert.Equal("2 25000 2272.73 S " + Today(3), server.Value(
                "SELECT h.CustomerPkId || ' ' || h.TotalAmount || ' ' || h.VatAmount || ' ' || h.PaymentStatus || ' ' || date(h.DueDate) " +
                $"FROM IssuedInvoiceHeader h JOIN Document d ON d.PkId = h.DocumentPkId WHERE d.DocumentNumber = '{number}'"));
            Assert.Equal("P100 2 12500", server.Value(
                $"SELECT l.ItemId || ' ' || l.Qty || ' ' || l.Price FROM IssuedInvoiceLine l JOIN Document d ON d.PkId = l.DocumentPkId WHERE d.DocumentNumber = '{number}'"));
            // sent to the customer's e-mail, then the main screen opens; behind it the form is cleared for the next
            // invoice, numbered after it
            Assert.Equal("info@gobi.mn", server.Value($"SELECT Email FROM InvoiceSendLog WHERE DocumentNumber = '{number}'"));
            Assert.Equal("MainActivity", device.Activity.GetType().Name);
            device.Do("back", "item tabViewMainInvoice 0");
            // Number() now counts the saved invoice, so it gives the next one.
            Assert.Equal(Number(), Text("txtDocumentNumber"));
        }

        [Fact]
        public void AnInvoiceEditedFromTheUnpaidListKeepsItsChangedQuantities()
        {
            Start("admin");
            device.Do("tap cvPendingIssuedInvoice");
            // The unpaid list shows 102, then 101.
            Assert.Equal(new[] { "3344556 - Говь ХХК", "2765432 - Номин Трейд ХХК" }, Rows("lv_document", "txtCustomer"));

            device.Do("tap lv_document/1/llDocumentRow", "tap lv_document/1/btnEdit", "item tabViewMainInvoice 1");
            // Invoice 101 holds P001 at 2 × 15 000 and P002 at 25 000, together 55 000.
            Assert.Equal(new[] { "P001 - Цаас A4", "P002 - Принтерийн хор" }, Rows("lvItemLine", "txtItem"));
            device.Do("tap lvItemLine/0/llDocumentRow", "tap lvItemLine/0/ibQtyPlus", "tap btnSave");
            NoError();

            // sent, the main screen opens over the list
            Assert.Equal("MainActivity", device.Activity.GetType().Name);
            device.Do("back");
            // The list screen's class name is accepted with or without "Issued".
            Assert.Equal("InvoiceListActivity", device.Activity.GetType().Name.Replace("Issued", ""));
            // P001 becomes 3 × 15 000 = 45 000. Total is 45 000 + 25 000 = 70 000, VAT 70 000 / 11
            // = 6 363.64.
            Assert.Equal("3 45000 70000 6363.64", server.Value(
                "SELECT l.Qty || ' ' || l.Amount || ' ' || h.TotalAmount || ' ' || h.VatAmount FROM IssuedInvoiceLine l " +
                "JOIN IssuedInvoiceHeader h ON h.DocumentPkId = l.DocumentPkId WHERE l.PkId = 1"));
            Assert.Equal("70,000", Text("lv_document/1/txtAmount"));
        }

        [Fact]
        public void AnInvoiceOfACustomerWithoutAnEmailIsSavedAndItsSendingRefused()
        {
            // Customer 1, invoice 101's customer, has no e-mail here.
            server.Server.Query("UPDATE Customer SET Email = NULL WHERE PkId = 1");
            Start("admin");
            device.Do("tap cvPendingIssuedInvoice", "tap lv_document/1/llDocumentRow", "tap lv_document/1/btnEdit", "tap btnSave");
            // The invoice is still saved. Only sending is refused, so no send log row appears.
            Assert.Contains("Харилцагчийн имэйл хаяг бүртгэлгүй байна.", device.Screen());
            Assert.Equal(0L, server.Value("SELECT COUNT(*) FROM InvoiceSendLog"));
        }

        [Fact]
        public void DeleteAndPaidOnTheUnpaidListChangeTheInvoices()
        {
            Start("admin");
            device.Do("tap cvPendingIssuedInvoice", "tap lv_document/0/llDocumentRow", "tap lv_document/0/btnDelete", "tap btnOk");
            NoError();
            // Row 0 is 102. Deleting it removes the document, its header and its lines.
            Assert.Equal(0L, server.Value("SELECT COUNT(*) FROM Document WHERE PkId = 102"));
            Assert.Equal(0L, server.Value("SELECT (SELECT COUNT(*) FROM IssuedInvoiceHeader WHERE DocumentPkId = 102) + (SELECT COUNT(*) FROM IssuedInvoiceLine WHERE DocumentPkId = 102)"));

            // Row 0 is now 101. Marking it paid empties the unpaid list.
            device.Do("tap lv_document/0/llDocumentRow", "tap lv_document/0/btnPaid");
            Assert.Equal("Амжилттай төлөгдлөө.", device.Toast);
            Assert.Equal("P", server.Value("SELECT PaymentStatus FROM IssuedInvoiceHeader WHERE DocumentPkId = 101"));
            Assert.Equal(0, device.Find<AdapterView>("lv_document").Count);

            device.Do("back", "tap cvPaidIssuedInvoice");
            Assert.Equal(new[] { "УБ90010112 - Болд Дорж", "2765432 - Номин Трейд ХХК" }, Rows("lvDocument", "txtCustomer"));
        }

        [Fact]
        public void OverdueAndCancelledListsShowTheInvoicesOfTheChosenDays()
        {
            Start("admin");
            device.Do("tap cvOverFlowIssuedInvoice");
            // The default filter finds no overdue invoice. Widened to the last month, it finds
            // 103.
            Assert.Equal(0, device.Find<AdapterView>("lv_document").Count);
            device.Do("tap exp_Filter/0", "tap dte_filterDate", "type sfCalendar " + DateTime.Today.AddMonths(-1).ToString("yyyy-MM-dd") + " " + DateTime.Today.ToString("yyyy-MM-dd"),
                      "tap tvSave", "tap btn_filter");
            // 103 is 17 days overdue.
            Assert.Equal(("3344556 - Говь ХХК", "17 хоног", "44,000"),
                         (Text("lv_document/0/txtCustomer"), Text("lv_document/0/txtOverFlowDate"), Text("lv_document/0/txtAmount")));

            device.Do("back", "tap cvCancelledIssuedInvoice");
            Assert.Equal(new[] { "2765432 - Номин Трейд ХХК" }, Rows("lv_document", "txtCustomer"));
            Assert.Equal("22,000", Text("txtTotalAmount"));
        }

        [Fact]
        public void ReceivedInvoicesArePaidOrRefusedAndListedByTheirState()
        {
            Start("admin");
            device.Do("item sfTabView 1", "tap cvNewReceivedInvoice");
            Assert.Equal(new[] { "2765432 - Номин Трейд ХХК" }, Rows("lv_document", "txtCustomer"));
            Assert.Equal("4009001122", Text("lv_document/0/txtBankAccountNumber"));
            device.Do("tap lv_document/0/llDocumentRow", "tap lv_document/0/btnPaid");
            Assert.Equal("P", server.Value("SELECT PaymentStatus FROM IssuedInvoiceHeader WHERE DocumentPkId = 201"));

            device.Do("back", "item sfTabView 1", "tap cvPaidReceivedInvoice");
            // Paid received: 203's 8 800 + 201's 33 000 = 41 800.
            Assert.Equal(new[] { "41,800" }, new[] { Text("txtTotalAmount") });
            device.Do("back", "item sfTabView 1", "tap cvCancelledReceivedInvoice");
            Assert.Equal(new[] { "4,400" }, new[] { Text("lv_document/0/txtAmount") });

            // Номин Трейд refuses Солмевик's unpaid invoice to it
            Start("user");
            device.Do("item sfTabView 1", "tap cvNewReceivedInvoice", "tap lv_document/0/llDocumentRow", "tap lv_document/0/btnCancel");
            Assert.Equal("Амжилттай татгалзлаа.", device.Toast);
            // Refusing sets C on the sender's header.
            Assert.Equal("C", server.Value("SELECT PaymentStatus FROM IssuedInvoiceHeader WHERE DocumentPkId = 101"));
        }

        [Fact]
        public void CustomersAreCheckedAddedAndEdited()
        {
            Start("admin");
            device.Do("item lvMenu 1", "tap btnAdd", "type txtTaxCustomerId 2765432", "tap btnTaxIdConfirm");
            Assert.Equal("Номин Трейд ХХК", Text("txtName"));
            device.Do("type txtTaxCustomerId 9988776", "type txtName Тэнгэр ХХК", "type txtId C100", "type txtEmail tenger", "tap btnSave");
            // "tenger" is refused as an e-mail, and nothing is saved.
            Assert.Equal("Та имэйл хаягаа зөв оруулна уу.", device.Find<EditText>("txtEmail").Error);

            device.Do("type txtEmail info@tenger.mn", "type txtPhoneNumber 99443322", "tap btnSave");
            Assert.Equal(new[] { "Номин Трейд ХХК", "Говь ХХК", "Болд Дорж", "Тэнгэр ХХК" }, Rows("listView", "txtCustomerName"));
            // The stored Id is the tax number. OrganizationPkId 1 is admin's organization.
            Assert.Equal("9988776 1 C Y O", server.Value("SELECT Id || ' ' || OrganizationPkId || ' ' || CustomerType || ' ' || ActiveStatus || ' ' || IsCitizen FROM Customer WHERE Name = 'Тэнгэр ХХК'"));

            // a person: the type is kept and reopens so
            device.Do("tap listView/3", "menu Засах", "type txtPhoneNumber 99440000", "item spIsCitizen 1", "tap btnSave");
            Assert.Equal("99440000 P", server.Value("SELECT PhoneNumber || ' ' || IsCitizen FROM Customer WHERE Name = 'Тэнгэр ХХК'"));
            device.Do("tap listView/3", "menu Засах");
            // Spinner item 1 is stored as P and reopens at position 1.
            Assert.Equal(1, device.Find<Spinner>("spIsCitizen").SelectedItemPosition);
        }

        [Fact]
        public void EmployeesBanksAndBankAccountsAreKept()
        {
            Start("admin");
            // the employee's signature and the bank's picture are picked on the phone
            ActivityThread.NextDocument = Picture;
            device.Do("item lvMenu 2", "tap btnAdd", "type txtName Болор", "tap imgSignature", "tap btnSave");
            Assert.Equal(new[] { "Бат", "Сараа", "Болор" }, Rows("listView", "txtEmployeeName"));
            Assert.Equal(1L, server.Value("SELECT OrganizationPkId FROM Employee WHERE Name = 'Болор'"));
            // The picture is stored as Base64 of the file's bytes.
            Assert.Equal(File.ReadAllBytes(Picture), Convert.FromBase64String((string)server.Value("SELECT Signature FROM Employee WHERE Name = 'Болор'")));

            ActivityThread.NextDocument = Picture;
            device.Do("back", "item lvMenu 4", "menu Нэмэх", "type txtId STATE", "type txtName Төрийн банк", "tap imgSignature", "tap btnGallery", "tap btnSave");
            Assert.Equal("Төрийн банк", server.Value("SELECT Name FROM Bank WHERE Id = 'STATE'"));
            Assert.Equal(File.ReadAllBytes(Picture), Convert.FromBase64String((string)server.Value("SELECT Picture FROM Bank WHERE Id = 'STATE'")));

            device.Do("back", "item lvMenu 5", "tap fab");
            Lookup("cde_bank");
            // Row 3 is the bank added above.
            device.Do("tap listView/3", "tap btnSelect", "type txtId 3400112233", "tap btnSave");
            Assert.Equal(new[] { "Хаан банк", "Голомт банк", "Төрийн банк" }, Rows("listView", "txtBankName"));
            // The account takes the organization's name and key.
            Assert.Equal("Солмевик ХХК 1", server.Value("SELECT a.Name || ' ' || a.OrganizationPkId FROM BankAccount a JOIN Bank b ON b.PkId = a.BankPkId WHERE b.Id = 'STATE'"));
        }

        [Fact]
        public void CompanySettingsAreSavedAndThePasswordIsChanged()
        {
            Start("admin");
            device.Do("item lvMenu 6");
            Assert.Equal(("Солмевик ХХК", "5123456"), (Text("txtCompany"), Text("txtRegistryNumber")));
            device.Do("type txtAddress Улаанбаатар, Хан-Уул дүүрэг", "tap btnSave");
            NoError();
            Assert.Equal("Улаанбаатар, Хан-Уул дүүрэг", server.Value("SELECT Address FROM Organization WHERE PkId = 1"));

            // Номин Трейд has no stamp and logo yet: both are picked on the phone before its settings are saved
            Start("user");
            device.Do("item lvMenu 6", "tap btnSave");
            // Settings without a stamp are refused.
            Assert.Contains("Та тамганы зургаа оруулна уу.", device.Screen());
            ActivityThread.NextDocument = Picture;
            device.Do("tap btnOk", "tap imgStamp");
            ActivityThread.NextDocument = Picture;
            device.Do("tap imgLogo", "tap btnSave");
            NoError();
            // Each IS NOT NULL adds 1, so 2 means both pictures are stored.
            Assert.Equal(2L, server.Value("SELECT (FinancialStamp IS NOT NULL) + (Logo IS NOT NULL) FROM Organization WHERE PkId = 2"));
            Start("admin");

            device.Do("item lvMenu 6", "tap sbChangePassword", "type etOldPassword wrong", "type etPassword admin3", "type etConfirmPassword admin3", "tap confirmPassword");
            // A wrong old password changes nothing.
            Assert.Contains("Хуучин нууц үг буруу байна.", device.Screen());
            device.Do("tap btnOk", "tap sbChangePassword", "type etOldPassword admin", "type etPassword admin3", "type etConfirmPassword admin3", "tap confirmPassword");
            Assert.Equal("admin3", server.Value("SELECT Password FROM [User] WHERE Id = 'admin'"));
            // After a password change the app returns to login.
            Assert.Equal("LoginActivity", device.Activity.GetType().Name);
        }

        [Fact]
        public void TheChosenInvoiceDesignIsKept()
        {
            Start("admin");
            device.Do("item lvMenu 7", "check chkIsBillDoc", "tap btnChooseDesign");
            // The chosen design is stored once for the organization and the user.
            Assert.Equal(1L, server.Value("SELECT COUNT(*) FROM InvoiceReport WHERE OrganizationPkId = 1 AND CreatedBy = 'admin'"));
            Assert.Equal("MainActivity", device.Activity.GetType().Name);
        }

        [Fact]
        public async Task AnInvoiceSentAsPdfOpensInTheViewer()
        {
            Start("admin");
            DocumentModel model;
            using (var logic = new InvoiceMobileBusinessLogic())
                model = await logic.SendInvoice(101, "IssuedInvoice");
            // The file is read as text to find the PDF header and the totals line.
            var pdf = Encoding.UTF8.GetString(model.File);
            Assert.StartsWith("%PDF-1.4", pdf);
            // For 101: 30 000 + 25 000 = 55 000, VAT 55 000 / 11 = 5 000, quantity 2 + 1.
            Assert.Contains("(Total 55000.00  VAT 5000.00  Qty 3)", pdf);

            device.Start(typeof(PDFViewerActivity), new Dictionary<string, object> { ["DocumentModel"] = JsonConvert.SerializeObject(model) });
            // The viewer hands the file to another app by an intent; the last intent sent is the
            // viewer's.
            var viewer = ActivityThread.ExternalIntents.Last();
            Assert.Equal(("application/pdf", "invoice.pdf"), (viewer.Type, Path.GetFileName(viewer.Data.Path)));
        }

        [Fact]
        public void TheReportChartsTheUnpaidInvoicesAndTheYears()
        {
            Start("admin");
            device.Do("item lvMenu 8");
            NoError();
            var years = device.Find<SfChart>("columnChart").Series.Select(s => s.DataPoints.Select(p => (Convert.ToInt32(p.XValue), p.YValue)).ToArray()).ToArray();
            // The first series has a point for this month.
            Assert.Contains(years[0], p => p.Item1 == DateTime.Today.Month);
            Assert.Contains((5, 33000.0), years[1]);
            // Unpaid on time: 91 000, as on the dashboard.
            Assert.Contains(("Хугацаандаа байгаа", 91000.0), device.Find<SfChart>("pieChart").Series.Single().DataPoints.Select(p => ((string)p.XValue, p.YValue)));
        }
    }
}
