using System.Collections.Generic;
using SolmeVik.Droid.UI;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>Job 7: the user's notifications: the list, reading one, archiving; a notification's own screen.</summary>
    public class NotificationTests : IClassFixture<DroidFixture>
    {
        private readonly DroidFixture fixture;

        public NotificationTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Admin's PkId is 1.
        /// </summary>
        private object IsSeen(string batchId) => fixture.Row("SELECT IsSeen FROM UserNotificationLog WHERE UserPkId = 1 AND BatchId = '" + batchId + "'")["IsSeen"];

        [Fact]
        public void NotificationsAreListedReadAndArchived()
        {
            using var device = fixture.Open("admin");

            var list = device.Start(typeof(UserNotificationListActivity));
            // Three seeded notifications: B3 is row 0, B2 row 1 and B1 row 2.
            Assert.Contains("SmartSwipeListView #lvData (3 items)", list);
            Assert.Contains("[0] cvNotification · txtTitle \"Хурал\" · txtDate \"2024/05/03\" · txtBody \"Маргааш 10 цагт хурал болно.\"", list);
            Assert.Contains("[2] cvNotification · txtTitle \"Шинэ хувилбар\"", list);

            // opening one reads it
            var opened = device.Input("item lvData 0");
            Assert.Contains("SmartTextView #txtTitle \"Хурал\"", opened);
            Assert.Equal("Y", IsSeen("B3"));

            // the swipe menu: Уншсан (read), Устгах (archive, after the question)
            device.Input("back");
            // Row 2, first swipe button (read).
            Assert.Contains("toast: Амжилттай уншсан төлөвт орлоо", device.Input("swipe lvData 2 0"));
            Assert.Equal("Y", IsSeen("B1"));
            // Read is disabled once the notification is seen.
            Assert.Contains("CardView #btnRead disabled", device.Screen());

            Assert.Contains("TextView #tvMessage \"Устгахдаа итгэлтэй байна уу?\"", device.Input("swipe lvData 1 1"));
            var archived = device.Input("button Тийм");
            // Archiving sets Status to N rather than deleting, and drops the row from the list.
            Assert.Equal("N", fixture.Row("SELECT Status FROM UserNotificationLog WHERE UserPkId = 1 AND BatchId = 'B2'")["Status"]);
            Assert.Contains("SmartSwipeListView #lvData (2 items)", archived);
            Assert.DoesNotContain("Сануулга", archived);

            // all at once
            device.Input("tap btnDelete");
            // The empty picture shows once no notification is left.
            Assert.Contains("SmartImageView #imgNull", device.Input("button Тийм"));
            // COUNT comes back as a long, hence 0L.
            Assert.Equal(0L, fixture.Row("SELECT COUNT(*) AS Count FROM UserNotificationLog WHERE UserPkId = 1 AND Status = 'Y'")["Count"]);
        }

        [Fact]
        public void APushNotificationShowsItsPictureAndOpensItsScreen()
        {
            using var device = fixture.Open("user");
            var extras = new Dictionary<string, object>
            {
                ["Title"] = "\"Шинэ хувилбар\"",
                ["Body"] = "\"Програмын шинэ хувилбар гарлаа.\"",
                ["ImageUrl"] = "\"http://127.0.0.1:" + fixture.Server.Port + "/pictures/admin.png\"",
                ["ActivityLink"] = "\"SolmeVik.Droid.UI;SolmeVik.Droid.UI.TaxPayerActivity\"",
                ["BatchId"] = "\"B1\"",
            };

            var screen = device.Start(typeof(PushNotificationActivity), extras);

            // The picture is loaded from the fixture server's pictures path.
            Assert.Contains("SmartImageView #imgNotification <BitmapDrawable>", screen);
            Assert.Contains("SmartTextView #txtBody \"Програмын шинэ хувилбар гарлаа.\"", screen);
            // The link text ends in a no-break space.
            Assert.Contains("SmartTextView #txtLink \"Хуудас руу очих\u00A0\"", screen);
            // Showing it marks B1 seen for user (PkId 2).
            Assert.Equal("Y", fixture.Row("SELECT IsSeen FROM UserNotificationLog WHERE UserPkId = 2 AND BatchId = 'B1'")["IsSeen"]);
            Assert.Contains("== Татвар төлөгч (TaxPayerActivity)", device.Input("tap txtLink"));
        }
    }
}
