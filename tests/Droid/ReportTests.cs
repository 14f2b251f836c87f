using System.IO;
using Android.StandIn;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.BusinessLogic;
using Syncfusion.SfDataGrid;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>
    /// Job 11: the report screen with its filter and Excel/PDF export. ReportActivity has data only in an app's subclass
    /// (the Hotel app's reports); this one is the smallest such: the users, under the users' menu (its EX permission).
    /// </summary>
    public class ReportTests : IClassFixture<DroidFixture>
    {
        /// <summary>
        /// ActivityId "User" ties the screen to the users' menu and its permissions; FileName names
        /// both exported files, Users.xlsx and Users.pdf.
        /// </summary>
        public class UserReportActivity : ReportActivity
        {
            public UserReportActivity()
            {
                ActivityId = "User";
                FileName = "Users";
            }

            public override void InitControls()
            {
                IsReport = true;
                base.InitControls();
                GridUtils.AddColumn(gridControl, "Id", "Код", true, ColumnSizer.Auto, GridFieldType.Text);
                GridUtils.AddColumn(gridControl, "Name", "Нэр", true, ColumnSizer.Auto, GridFieldType.Text);
            }

            /// <summary>
            /// The method is async void, so the grid fills once the query finishes, not when the
            /// method returns.
            /// </summary>
            protected override async void LoadData()
            {
                using (var logic = new GenericBusinessLogic())
                    gridControl.ItemsSource = await logic.GetAll("User", "", "Id");
            }
        }

        private readonly DroidFixture fixture;

        public ReportTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TheFilteredReportExportsToExcelAndPdf()
        {
            using var device = fixture.Open("admin");

            // With the export permission the menu has basket (Excel), alert (PDF) and rotate.
            Assert.Contains("menu: basket | alert | rotate", device.Start(typeof(UserReportActivity)));
            // Tapping the first filter item opens the filter panel with its button.
            Assert.Contains("SmartButton #btnFilter \"Шүүх\"", device.Input("tap ecFilter/0"));
            var report = device.Input("tap btnFilter");
            Assert.Contains("[0] admin | Administrator", report);
            Assert.Contains("[2] user | Bat Dorj", report);

            // The Excel file goes under sdcard/SolmeVik and the PDF under sdcard/Syncfusion.
            var excel = Path.Combine(AppData.Dir("sdcard"), "SolmeVik", "Users.xlsx");
            Assert.Contains("intent: CHOOSER [VIEW file://" + excel, device.Input("menu basket"));
            Assert.Contains("admin,Administrator", File.ReadAllText(excel));

            var pdf = Path.Combine(AppData.Dir("sdcard"), "Syncfusion", "Users.pdf");
            Assert.Contains("intent: CHOOSER [VIEW file://" + pdf, device.Input("menu alert"));
            Assert.Contains("user | Bat Dorj", File.ReadAllText(pdf));
        }

        [Fact]
        public void WithoutTheExportPermissionThereIsNoExport()
        {
            using var device = fixture.Open("user");

            var report = device.Start(typeof(UserReportActivity));

            // The newline after rotate shows it is the only menu item.
            Assert.Contains("menu: rotate\n", report);
        }

        [Fact]
        public void RotateExportsNothing()
        {
            using var device = fixture.Open("user");
            device.Start(typeof(UserReportActivity));

            // Rotate turns the screen and starts no intent.
            Assert.DoesNotContain("intent:", device.Input("menu rotate"));
        }
    }
}
