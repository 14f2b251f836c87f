using System;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>The rules a time request rests on: its hours are the work hours of the time table without lunch, and they are checked before it goes.</summary>
    public sealed class HRRequestRulesTests : HRAppTests
    {
        /// <summary>
        /// The time picker's own save button commits the typed time. Without the tap, the field
        /// keeps its old value.
        /// </summary>
        private void PickTime(string target, string time) => device.Do("tap " + target, "type sfTime " + time, "tap tvSave");

        [Fact]
        public void HoursLeaveOutLunchAndDaysOffAndAreCheckedBeforeSending()
        {
            // Gives the next Friday after today, one to seven days ahead. A Thursday adds 1 day,
            // and a Friday adds 7.
            var friday = DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 2) % 7);
            StartApp("user");
            device.Do("item sgvMenu 1", "item gridControl 1", "tap btnAdd", "item cmbReasonType 0");

            // Friday 10:15 to Monday 11:00: Friday's 6:45 after lunch is left out, the weekend nothing, Monday's two hours
            PickDate("dteBeginDate", friday);
            PickDate("dteEndDate", friday.AddDays(3));
            PickTime("tpBeginTime", "10:15");
            PickTime("tpEndTime", "11:00");
            // The total is 6:45 + 2:00 = 8:45, split into an hours field and a minutes field.
            Assert.Equal(("8", "45"), (Text("txeTotalTime"), Text("txeTotalMinute")));

            // Typing 90 into the hours field goes past the total that the dates and times allow,
            // so the save is refused.
            device.Do("type txeDescription Сургалт", "type txeTotalTime 90", "tap btnSave");
            Assert.Equal("Нийт цаг, минутын утга хэтэрсэн байна.", device.Toast);
            // The end date is moved before the begin date, so the date-order check refuses the
            // save.
            PickDate("dteEndDate", friday.AddDays(-1));
            device.Do("tap btnSave");
            Assert.Equal("Эхлэх огноо дуусах огнооноос хойш байх боломжгүй.", device.Toast);
            // Neither refused save left a request row.
            Assert.Null(server.Value("SELECT PkId FROM EmployeeRequest WHERE Description = 'Сургалт'"));
        }
    }
}
