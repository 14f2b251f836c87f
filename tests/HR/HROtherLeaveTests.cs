using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J5: other-time requests (on duty, training, a missed time registration): the employee asks, her director approves,
    /// cancels or returns. The data: request 1 pending tomorrow 10:00-12:00 on duty.
    /// </summary>
    public sealed class HROtherLeaveTests : HRAppTests
    {
        /// <summary>
        /// Every test here opens the second item of the tile's grid.
        /// </summary>
        private void Start(string user, string tile) => StartApp(user, tile, "item gridControl 1");

        [Fact]
        public void EmployeeAsksAMissedRegistrationDirectorApprovesCancelsAndReturns()
        {
            Start("user", "item sgvMenu 1");
            // An empty form is refused first for its missing reason type.
            device.Do("tap btnAdd", "tap btnSave");
            Assert.Equal("Чөлөөний төрөл сонгоогүй байна.", device.Toast);

            // a missed registration takes one time: its log date, and no end of its own
            device.Do("item cmbReasonType 2", "tap tpBeginTime", "type sfTime 08:55", "tap tvSave");
            Assert.Equal("Бүртгүүлэх цаг :", Text("txtTimeTitle"));
            Assert.DoesNotContain("#tpEndTime", device.Screen());
            device.Do("type txeDescription Карт мартсан", "tap btnSave");
            Assert.Equal("Амжилттай илгээгдлээ.", device.Toast);
            var request = server.Server.Query("SELECT ReasonPkId, BeginTime, EndTime, LogDate, DirectorEmployeePkId FROM EmployeeRequest WHERE Description = 'Карт мартсан'").Rows[0];
            // Only the first 19 characters of LogDate are compared: today's local date and the
            // time.
            Assert.Equal((10L, "08:55", "08:55", DateTime.Today.ToString("yyyy-MM-dd") + "T08:55:00", 1L),
                ((long)request[0], (string)request[1], (string)request[2], ((string)request[3]).Substring(0, 19), (long)request[4]));
            Assert.Equal("SolmeVik.HREmployeeMobile;Activities.ApproveOtherLeaveActivity",
                server.Value("SELECT ActivityLink FROM UserNotificationLog WHERE UserPkId = 1 AND Title = 'Бусад цагийн хүсэлт'"));

            // the director approves the data's request and cancels the new one, then returns the approved one
            Start("admin", "item sgvMenu 2");
            // The order is not fixed. It is sorted for comparing, and the row to approve is found
            // by description.
            var rows = Rows("sgvRequests", "descriptionText");
            Assert.Equal(new[] { "Карт мартсан", "Татварын албанд" }, rows.OrderBy(d => d, StringComparer.Ordinal));
            device.Do("item sgvRequests " + Array.IndexOf(rows, "Татварын албанд"), "type txeDirectorComment Болно", "tap btnApprove");
            // Once approved, the data's request leaves the pending list, so index 0 is the new
            // one.
            device.Do("item sgvRequests 0", "tap btnCancel", "button Тийм");
            Assert.Equal(("Approved", "Cancelled"), ((string)server.Value("SELECT DirectorEmployeeStatus FROM EmployeeRequest WHERE PkId = 1"),
                (string)server.Value("SELECT DirectorEmployeeStatus FROM EmployeeRequest WHERE Description = 'Карт мартсан'")));
            Assert.Equal("Таны цагийн хүсэлт цуцлагдсан байна!", server.Value("SELECT Body FROM UserNotificationLog WHERE UserPkId = 2 ORDER BY PkId DESC"));
            device.Do("tap llApproved");
            // The approved tab holds only request 1. Returning it empties its comment.
            device.Do("press sgvRequests/0", "button Тийм");
            Assert.Equal(("Pending", ""), ((string)server.Value("SELECT DirectorEmployeeStatus FROM EmployeeRequest WHERE PkId = 1"),
                (string)server.Value("SELECT DirectorEmployeeComment FROM EmployeeRequest WHERE PkId = 1")));
            Assert.Equal("Таны хүсэлт буцаагдсан байна", server.Value("SELECT Body FROM UserNotificationLog WHERE UserPkId = 2 ORDER BY PkId DESC"));
        }

        [Fact]
        public void ARequestOfAReasonTheAppDoesNotKnowIsShown()
        {
            // ReasonPkId 3 is none of the app's reason types. The request must still be listed and
            // open.
            server.Server.Query("UPDATE EmployeeRequest SET ReasonPkId = 3 WHERE PkId = 1");
            Start("user", "item sgvMenu 1");
            Assert.Equal(new[] { "Татварын албанд" }, Rows("sgvRequests", "description"));
            Start("admin", "item sgvMenu 2");
            Assert.Equal(new[] { "Татварын албанд" }, Rows("sgvRequests", "descriptionText"));
            device.Do("item sgvRequests 0");
            Assert.Equal("Татварын албанд", Text("txeDescription"));
        }
    }
}
