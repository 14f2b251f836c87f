using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>Job 12: the message, question and error dialogs, the toasts and the loading dialog (UserInterfaceUtils).</summary>
    public class MessageTests : IClassFixture<DroidFixture>
    {
        private readonly DroidFixture fixture;

        public MessageTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Counted before and after to see whether a dialog logged an error.
        /// </summary>
        private long ErrorLogs() => (long)fixture.Row("SELECT COUNT(*) AS Count FROM ErrorLog")["Count"];

        [Fact]
        public void DialogsRunTheirActionsToastsShowAndLoadingCloses()
        {
            using var device = fixture.Open("admin");
            device.Start(typeof(TaxPayerActivity));
            var screen = device.Activity;
            // The counters record which action each button ran.
            int ok = 0, cancel = 0;

            device.Run(() => UserInterfaceUtils.ShowQuestion(screen, "Хадгалах уу?", "Асуулт", () => ok++, () => cancel++));
            var question = device.Screen();
            Assert.Contains("ImageView #ivIcon <@toast_question>", question);
            Assert.Contains("TextView #tvMessage \"Хадгалах уу?\"", question);
            // Үгүй runs the cancel action and closes the dialog.
            Assert.DoesNotContain("-- dialog", device.Input("button Үгүй"));
            Assert.Equal((0, 1), (ok, cancel));
            device.Run(() => UserInterfaceUtils.ShowQuestion(screen, "Хадгалах уу?", "Асуулт", () => ok++, () => cancel++));
            device.Input("button Тийм");
            Assert.Equal((1, 1), (ok, cancel));

            device.Run(() => UserInterfaceUtils.ShowInfo(screen, "Хадгаллаа.", "Амжилттай.", () => ok++));
            var info = device.Screen();
            Assert.Contains("ImageView #ivIcon <@toast_succeed>", info);
            // An info dialog has only the close button.
            Assert.DoesNotContain("btnCancel", info);
            device.Input("button Хаах");
            Assert.Equal(2, ok);

            device.Run(() => UserInterfaceUtils.ShowWarning(screen, "Анхаар!"));
            Assert.Contains("ImageView #ivIcon <@toast_warning>", device.Screen());
            // A warning closes with Back.
            device.Input("back");

            device.Run(() => UserInterfaceUtils.ShowNotificationInfo(screen, "Амжилттай уншлаа"));
            Assert.Contains("toast: Амжилттай уншлаа", device.Screen());

            device.Run(() => UserInterfaceUtils.ShowLoading(screen));
            Assert.Contains("ImageView #iv_load", device.Screen());
            // A method group, as CloseLoading takes no argument.
            device.Run(UserInterfaceUtils.CloseLoading);
            Assert.DoesNotContain("-- dialog", device.Screen());
        }

        [Fact]
        public void AMessageShownByAnAnswerStaysAndTheQuestionCloses()
        {
            using var device = fixture.Open("admin");
            device.Start(typeof(TaxPayerActivity));
            var screen = device.Activity;

            // The answer opens a new message; the question must close without taking the message
            // with it.
            device.Run(() => UserInterfaceUtils.ShowQuestion(screen, "Хадгалах уу?", "Асуулт", () => UserInterfaceUtils.ShowInfo(screen, "Хадгаллаа.")));
            var info = device.Input("button Тийм");
            Assert.Contains("TextView #tvMessage \"Хадгаллаа.\"", info);
            Assert.DoesNotContain("Хадгалах уу?", info);
            Assert.DoesNotContain("-- dialog", device.Input("button Хаах"));
        }

        [Fact]
        public void AnErrorIsReportedToTheServerAndAWarningIsNot()
        {
            using var device = fixture.Open("user");
            var before = ErrorLogs();

            // a warning: the new password not repeated
            device.Start(typeof(UserChangePassword));
            device.Input("type txtCurrentPassword user");
            device.Input("type txtPassword secret1");
            device.Input("type txtPasswordRe secret2");
            Assert.Contains("Шинэ нууц үг давтсантай таарахгүй байна.", device.Input("tap btnSave"));
            // A warning writes nothing to ErrorLog.
            Assert.Equal(before, ErrorLogs());
            device.Input("button Хаах");

            // an error: the server refuses the tax payer
            device.Start(typeof(TaxPayerActivity));
            device.Input("check rgbOrganization");
            // The server does not know this registry number and refuses it, which shows as an
            // error.
            device.Input("type txtRegNo 1111111");
            Assert.Contains("TextView #tvTitle \"Алдаа\"", device.Input("tap btnSearch"));
            // The newest row by PkId.
            var log = fixture.Row("SELECT * FROM ErrorLog ORDER BY PkId DESC LIMIT 1");
            Assert.Equal(before + 1, ErrorLogs());
            Assert.Equal("Татвар төлөгч олдсонгүй: 1111111", log["Message"]);
            Assert.Equal("user", log["CreatedBy"]);
            // SystemName is the product the fixture started.
            Assert.Equal(DroidFixture.Product, log["SystemName"]);
        }
    }
}
