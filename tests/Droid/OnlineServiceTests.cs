using SolmeVik.Droid.UI;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>Job 9: the company's online service requests: the list by status, and a new request.</summary>
    public class OnlineServiceTests : IClassFixture<DroidFixture>
    {
        private readonly DroidFixture fixture;

        public OnlineServiceTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TodaysRequestsAreListedByStatus()
        {
            using var device = fixture.Open("user");

            // The list opens on waiting requests only: neither status beginning with "Хийж"
            // (started, finished) is shown.
            var waiting = device.Start(typeof(OnlineServiceActivity));
            Assert.Contains("SmartTextView #txtCompanyRegistry \"5123456-Солмевик ХХК\"", waiting);
            Assert.Contains("txtEmployee \"Bold\"", waiting);
            Assert.Contains("txtServiceStatus \"Хүлээгдэж буй\"", waiting);
            Assert.DoesNotContain("Хийж", waiting);

            // Filter item 3 shows today's requests of every status.
            var all = device.Input("item sscFilterType 3");
            Assert.Contains("txtServiceStatus \"Хүлээгдэж буй\"", all);
            Assert.Contains("txtServiceStatus \"Хийж эхэлсэн\"", all);
            Assert.Contains("txtServiceStatus \"Хийж дууссан\"", all);
            // an older request is not among today's
            Assert.DoesNotContain("Тохиргоо засав.", all);

            // Filter item 2 keeps only finished requests; the single one carries who did it and
            // the note.
            var done = device.Input("item sscFilterType 2");
            Assert.Contains("SmartListView #lvData (1 items)", done);
            Assert.Contains("txtEmployeeName \"Saraa\" · txtEmployee \"Bat\"", done);
            Assert.Contains("txtNote \"Заав.\"", done);
        }

        [Fact]
        public void ANewRequestIsSavedOnTheServer()
        {
            using var device = fixture.Open("user");
            device.Start(typeof(OnlineServiceActivity));

            // A new request opens with the company's registry already filled in as "number-name".
            Assert.Contains("SmartTextView #txtCompanyRegistry \"5123456-Солмевик ХХК\"", device.Input("tap btnAdd"));
            device.Input("type txtName Oyun");
            device.Input("type txtMobile 99119911");
            device.Input("type txtPosition Нягтлан");
            device.Input("type txtDescription Баримт хэвлэх");
            // Item 1 of the reason list is stored as ReasonId "Upgrade" (checked below).
            device.Input("item scbChoose 1");
            // A saved request returns to the list screen.
            Assert.Contains("== Онлайн үйлчилгээ жагсаалт (OnlineServiceActivity)", device.Input("tap btnSave"));

            // The highest PkId is the request just saved. RegistryNumber keeps only the number
            // before the dash of the shown text, and "N" is the waiting status.
            var saved = fixture.Row("SELECT * FROM OnlineService ORDER BY PkId DESC LIMIT 1");
            Assert.Equal("5123456", saved["RegistryNumber"]);
            Assert.Equal("Oyun", saved["RequestEmployeeName"]);
            Assert.Equal("99119911", saved["RequestEmployeePhone"]);
            Assert.Equal("Upgrade", saved["ReasonId"]);
            Assert.Equal("Баримт хэвлэх", saved["ReasonText"]);
            Assert.Equal("N", saved["ServiceStatus"]);

            // waiting, among today's
            device.Input("back");
            Assert.Contains("txtEmployee \"Oyun\"", device.Start(typeof(OnlineServiceActivity)));
        }

        [Fact]
        public void ARequestTheServerRefusesStaysOnItsScreenWithTheReason()
        {
            using var device = fixture.Open("user");
            // Started directly, the request screen has no company registry, so the server refuses
            // it and its message is shown in place of the success text.
            device.Start(typeof(OnlineServiceRequestActivity));
            device.Input("type txtName Oyun");
            device.Input("type txtMobile 99119911");
            device.Input("type txtDescription Баримт хэвлэх");
            device.Input("item scbChoose 1");

            var refused = device.Input("tap btnSave");

            Assert.Contains("Байгууллагын регистрийн дугаар хоосон байна.", refused);
            Assert.DoesNotContain("амжилттай бүртгэгдлээ", refused);
        }
    }
}
