using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J4: leave requests: the employee (user, Сараа) asks, edits and deletes; her director (admin, Бат) approves or returns.
    /// The data: leave 1 approved this month, leave 2 pending in three days.
    /// </summary>
    public sealed class HRLeaveTests : HRAppTests
    {
        /// <summary>
        /// Every leave test opens the first item of the tile's grid. Tile 1 belongs to the employee
        /// and tile 2 to the director.
        /// </summary>
        private void Start(string user, string tile) => StartApp(user, tile, "item gridControl 0");

        [Fact]
        public void EmployeeAsksAndDeletesDirectorApprovesAndReturns()
        {
            Start("user", "item sgvMenu 1");
            // These counts come from the data's two leaves: one pending, one approved.
            Assert.Equal(("1", "1", "2"), (Text("txtPendingCount"), Text("txtApprovedCount"), Text("txtAllCount")));

            // a new request: the afternoon of a work day is 4 hours (the time table's 09:00-18:00); today is one, also on a weekend
            server.Server.Query("UPDATE EmployeeTimeTable SET IsWorkDay = 'Y' WHERE Date = date('now', 'localtime')");
            // Only the begin time is set. The total comes from 14:00 to the time table's end.
            device.Do("tap btnAdd", "tap tpBeginTime", "type sfTime 14:00", "tap tvSave");
            // Her director is filled in by default.
            Assert.Equal(("4", "00", "Дорж Бат"), (Text("txeTotalTime"), Text("txeTotalMinute"), device.Find<Syncfusion.Android.ComboBox.SfComboBox>("cmbDirectorEmployee").Text));
            device.Do("type txeDescription Шүдний эмчид үзүүлэх", "tap btnSave");
            Assert.Equal("Амжилттай илгээгдлээ.", device.Toast);
            // The test does not fix the list's order, so both sides are compared sorted.
            Assert.Equal(new[] { "Хүүхдийн цэцэрлэгийн хурал", "Шүдний эмчид үзүүлэх" }, Rows("sgvRequests", "description").OrderBy(d => d, StringComparer.Ordinal));
            var leave = server.Server.Query("SELECT TotalTime, BeginTime, DirectorEmployeePkId, DirectorEmployeeStatus FROM EmployeeLeave WHERE Description = 'Шүдний эмчид үзүүлэх'").Rows[0];
            // DirectorEmployeePkId 1 is Бат, the admin.
            Assert.Equal(("4:00", "14:00", 1L, "Pending"), ((string)leave[0], (string)leave[1], (long)leave[2], (string)leave[3]));
            // The director's notification links to the approval activity.
            Assert.Equal("SolmeVik.HREmployeeMobile;Activities.ApproveLeaveActivity",
                server.Value("SELECT ActivityLink FROM UserNotificationLog WHERE UserPkId = 1 AND Title = 'Чөлөөний хүсэлт'"));

            // the pending request of the data is deleted
            device.Do("item sgvRequests " + Array.IndexOf(Rows("sgvRequests", "description"), "Хүүхдийн цэцэрлэгийн хурал"), "tap btnDelete", "button Тийм");
            // PkId 2 is the data's pending leave, deleted above.
            Assert.Null(server.Value("SELECT PkId FROM EmployeeLeave WHERE PkId = 2"));

            // the director approves it with a comment, then returns the approved one of the data to pending
            Start("admin", "item sgvMenu 2");
            // With the data's pending leave gone, only the new request waits for him.
            Assert.Equal(new[] { "Шүдний эмчид үзүүлэх" }, Rows("sgvRequests", "lblDescription"));
            device.Do("item sgvRequests 0", "type txeDirectorComment Болно", "tap btnApprove");
            // BeginTime '14:00' identifies the new leave.
            Assert.Equal(("Approved", "Болно"), ((string)server.Value("SELECT DirectorEmployeeStatus FROM EmployeeLeave WHERE BeginTime = '14:00'"),
                (string)server.Value("SELECT DirectorEmployeeComment FROM EmployeeLeave WHERE BeginTime = '14:00'")));
            device.Do("tap llApproved");
            // A long press on an approved row, once confirmed, returns it to pending.
            device.Do("press sgvRequests/" + Array.IndexOf(Rows("sgvRequests", "lblDescription"), "Шүдний эмчид үзүүлэх"), "button Тийм");
            Assert.Equal("Pending", server.Value("SELECT DirectorEmployeeStatus FROM EmployeeLeave WHERE BeginTime = '14:00'"));
            // This is the newest notification of user 2, Сараа.
            Assert.Equal("Таны хүсэлт буцаагдсан байна", server.Value("SELECT Body FROM UserNotificationLog WHERE UserPkId = 2 ORDER BY PkId DESC"));
        }

        [Fact]
        public void ALeaveOverTheWholeMonthIsCountedAndListed()
        {
            // Leave 1 runs from the previous month's last day to the next month's first. For
            // example, in March it runs from the last day of February to 1 April. It starts and
            // ends outside the month, and both lists must still count it.
            server.Server.Query("UPDATE EmployeeLeave SET BeginDate = date('now', 'localtime', 'start of month', '-1 day') || 'T00:00:00', " +
                "EndDate = date('now', 'localtime', 'start of month', '+1 month') || 'T00:00:00' WHERE PkId = 1");
            Start("user", "item sgvMenu 1");
            device.Do("tap llApproved");
            Assert.Equal("1", Text("txtApprovedCount"));
            Assert.Equal(new[] { "Эмнэлэгт үзүүлэх" }, Rows("sgvRequests", "description"));
            Start("admin", "item sgvMenu 2");
            device.Do("tap llApproved");
            Assert.Equal("1", Text("txtApprovedCount"));
            Assert.Equal(new[] { "Эмнэлэгт үзүүлэх" }, Rows("sgvRequests", "lblDescription"));
        }

        [Fact]
        public void ALeaveWithoutItsMinutesIsNotSent()
        {
            Start("user", "item sgvMenu 1");
            // Typing nothing empties the minutes. The save must be refused and no row written.
            device.Do("tap btnAdd", "type txeTotalMinute", "type txeDescription Шүдний эмчид үзүүлэх", "tap btnSave");
            Assert.Equal("Нийт цаг, минутын утгыг зөв оруулна уу.", device.Toast);
            Assert.Equal(0L, server.Value("SELECT COUNT(*) FROM EmployeeLeave WHERE Description = 'Шүдний эмчид үзүүлэх'"));
        }
    }
}
