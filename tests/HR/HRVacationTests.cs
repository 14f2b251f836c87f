using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J7: vacation requests, a document (Vacation) of parts: the employee asks, edits and deletes; her director approves;
    /// the approved days count as taken. A part's days are the work days of the employee's time table.
    /// </summary>
    public sealed class HRVacationTests : HRAppTests
    {
        /// <summary>
        /// Signs in, opens the menu tile given, then the vacation screen, which is grid item 3.
        /// </summary>
        private void Start(string user, string tile) => StartApp(user, tile, "item gridControl 3");

        private object Value(string sql) => server.Value(sql);

        [Fact]
        public void EmployeeAsksEditsAndDeletesDirectorApproves()
        {
            // a week from next Monday: its five work days
            var monday = DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 6) % 7);
            Start("user", "item sgvMenu 1");
            // The first tap opens a new request and the second opens its part dialog.
            device.Do("tap btnAdd", "tap btnAdd");
            PickDate("dteBeginDate", monday);
            // Monday to Sunday spans seven days. The weekend leaves five work days.
            PickDate("dteEndDate", monday.AddDays(6));
            Assert.Equal("5", Text("txeVacationDay"));
            device.Do("tap btnAddRow", "tap btnSave");
            Assert.Equal("Амжилттай хадгаллаа", device.Toast);
            // Only one request exists at this point, so the query needs no filter.
            var pkId = (long)Value("SELECT DocumentPkId FROM EmployeeVacation");
            Assert.Equal(("Vacation", 5L, 1L, 1L), ((string)Value("SELECT DocumentType FROM Document WHERE PkId = " + pkId),
                (long)Value("SELECT VacationDay FROM EmployeeVacation"), (long)Value("SELECT SplitVacationCount FROM EmployeeVacation"),
                (long)Value("SELECT DirectorEmployeePkId FROM EmployeeVacation")));
            Assert.Equal("SolmeVik.HREmployeeMobile;Activities.ApproveVacationActivity",
                Value("SELECT ActivityLink FROM UserNotificationLog WHERE UserPkId = 1 AND Title = 'Ээлжийн амралт'"));

            // the part shortened to Monday..Wednesday
            device.Do("item sgvRequests 0", "swipe gcVacationLine 0", "button Засах");
            // Monday to Wednesday is three work days.
            PickDate("dteEndDate", monday.AddDays(2));
            device.Do("tap btnAddRow", "tap btnSave");
            // The edit replaced the part: there is still one line.
            Assert.Equal((3L, 1L), ((long)Value("SELECT VacationDay FROM EmployeeVacationLine WHERE DocumentPkId = " + pkId),
                (long)Value("SELECT COUNT(*) FROM EmployeeVacationLine")));

            // a second request (today and tomorrow) is asked and deleted with its part
            device.Do("tap btnAdd", "tap btnAdd", "tap btnAddRow", "tap btnSave");
            // The second request is found by its one day, since the first has three.
            device.Do("item sgvRequests " + Array.IndexOf(Enumerable.Range(0, 2).Select(i => Text("sgvRequests/" + i + "/day")).ToArray(), "1"),
                "tap btnDelete", "button Тийм");
            // Deleting removed the request together with its part.
            Assert.Equal((1L, 1L), ((long)Value("SELECT COUNT(*) FROM EmployeeVacation"), (long)Value("SELECT COUNT(*) FROM EmployeeVacationLine")));

            // the director approves; the employee's three days are taken
            Start("admin", "item sgvMenu 2");
            device.Do("item sgvRequests 0", "type txeDirectorComment Амраарай", "tap btnApprove");
            Assert.Equal(("Approved", "Амраарай"), ((string)Value("SELECT DirectorEmployeeStatus FROM EmployeeVacation"), (string)Value("SELECT DirectorEmployeeComment FROM EmployeeVacation")));
            Assert.Equal("Таны ээлжийн амралтын хүсэлт зөвшөөрөгдсөн байна!", Value("SELECT Body FROM UserNotificationLog WHERE UserPkId = 2 ORDER BY PkId DESC"));
            Start("user", "item sgvMenu 1");
            device.Do("tap btnAdd");
            // 18 possible days − 3 taken = 15 left.
            Assert.Equal(("3", "15"), (Text("txeDayOff"), Text("txeLeftDays")));

            // the director returns the approved request: the employee is told
            Start("admin", "item sgvMenu 2");
            // A long press on the approved request offers its return, which is then confirmed.
            device.Do("tap llApproved", "press sgvRequests/0", "button Тийм");
            Assert.Equal("Таны хүсэлт буцаагдсан байна", Value("SELECT Body FROM UserNotificationLog WHERE UserPkId = 2 ORDER BY PkId DESC"));
        }

        [Fact]
        public void APartsDatesAndCountAreCheckedBeforeSaving()
        {
            Start("user", "item sgvMenu 1");
            device.Do("tap btnAdd", "tap btnSave");
            Assert.Equal("Ээлжийн амралт хоосон байх боломжгүй.", device.Toast);
            // Five parts reach the limit, so the sixth add is refused.
            for (int i = 0; i < 5; i++) device.Do("tap btnAdd", "tap btnAddRow");
            device.Do("tap btnAdd");
            Assert.Equal(("Салгаж авах тоо 5-аас их байх боломжгүй.", "5"), (device.Toast, Text("txeSplitCount")));
            device.Do("tap btnSave");
            // The five parts keep the dialog's same default begin date, so the dates are
            // duplicates.
            Assert.Equal("Амралт эхлэх огноо давхардсан байна.", device.Toast);
            // None of the refused saves left a row.
            Assert.Null(Value("SELECT PkId FROM EmployeeVacation"));
        }

        [Fact]
        public void ThePartsShownDaysAndTheRaisedPossibleDaysAreSaved()
        {
            var monday = DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 6) % 7);
            Start("user", "item sgvMenu 1");
            device.Do("tap btnAdd", "tap btnAdd");
            PickDate("dteBeginDate", monday);
            PickDate("dteEndDate", monday.AddDays(6));
            // a second part, today and tomorrow, as the dialog shows it: one day
            device.Do("tap btnAddRow", "tap btnAdd");
            Assert.Equal("1", Text("txeVacationDay"));
            // her 18 possible days raised to 19
            device.Do("tap btnAddRow");
            Assert.Equal("18", Text("txePossibleDay"));
            device.Do("tap ibDayPlus", "tap btnSave");
            // 5 days + 1 day = 6, and 18 possible days raised by one gives 19.
            Assert.Equal((6L, 19L), ((long)Value("SELECT VacationDay FROM EmployeeVacation"), (long)Value("SELECT PossibleVacationDay FROM EmployeeVacation")));
        }
    }
}
