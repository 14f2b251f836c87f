using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J6: other requests (a day and a text): the employee asks, her director approves or cancels with a comment, and the
    /// employee reads the answer. The data: request 1 pending today.
    /// </summary>
    public sealed class HROtherRequestTests : HRAppTests
    {
        /// <summary>
        /// Every test here opens the third item of the tile's grid.
        /// </summary>
        private void Start(string user, string tile) => StartApp(user, tile, "item gridControl 2");

        [Fact]
        public void EmployeeAsksDirectorApprovesAndCancelsEmployeeReadsTheAnswer()
        {
            Start("user", "item sgvMenu 1");
            // Without a description the request is refused.
            device.Do("tap btnAdd", "tap btnSave");
            Assert.Equal("Шалтгаанаа бичнэ үү.", device.Toast);
            device.Do("type txeDescription Цалингийн тодорхойлолт", "tap btnSave");
            Assert.Equal("Амжилттай илгээгдлээ.", device.Toast);
            Assert.Equal((1L, "Pending"), ((long)server.Value("SELECT DirectorEmployeePkId FROM EmployeeOtherRequest WHERE Description = 'Цалингийн тодорхойлолт'"),
                (string)server.Value("SELECT DirectorEmployeeStatus FROM EmployeeOtherRequest WHERE Description = 'Цалингийн тодорхойлолт'")));
            Assert.Equal("SolmeVik.HREmployeeMobile;Activities.ApproveOtherRequestActivity",
                server.Value("SELECT ActivityLink FROM UserNotificationLog WHERE UserPkId = 1 AND Title = 'Бусад хүсэлт'"));

            Start("admin", "item sgvMenu 2");
            var rows = Rows("sgvRequests", "lblDescription");
            device.Do("item sgvRequests " + Array.IndexOf(rows, "Цалингийн тодорхойлолт"), "type txeDirectorComment Маргааш авна уу", "tap btnApprove");
            // After the approval, index 0 of the pending list is the data's request 1.
            device.Do("item sgvRequests 0", "type txeDirectorComment Давхардсан", "tap btnCancel", "button Тийм");
            Assert.Equal(("Cancelled", "Давхардсан"), ((string)server.Value("SELECT DirectorEmployeeStatus FROM EmployeeOtherRequest WHERE PkId = 1"),
                (string)server.Value("SELECT DirectorEmployeeComment FROM EmployeeOtherRequest WHERE PkId = 1")));
            Assert.Equal("Таны хүсэлт цуцлагдсан байна!", server.Value("SELECT Body FROM UserNotificationLog WHERE UserPkId = 2 ORDER BY PkId DESC"));

            // the employee's approved request: its answer shown, no more to edit
            Start("user", "item sgvMenu 1");
            // Her only approved request is the new one. It shows the director's comment and can no
            // longer be edited.
            device.Do("tap llApproved", "item sgvRequests 0");
            Assert.Equal(("Маргааш авна уу", false), (Text("txeDirectorComment"), device.Find("txeDescription").Enabled));
            Assert.DoesNotContain("#btnSave", device.Screen());
        }
    }
}
