using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Com.Syncfusion.Charts;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J11: the dashboards of an employee's months (Сараа's: January and June of last year, January of this year). The
    /// employee sees her own; a director (admin, Бат) picks one of his departments' employees.
    /// </summary>
    public sealed class HRDashboardTests : HRAppTests
    {
        /// <summary>
        /// Joins a chart series as "x=y" pairs so one assertion checks the whole series. Series 0
        /// is the default.
        /// </summary>
        private string Points(string chart, int series = 0) =>
            string.Join(", ", device.Find<SfChart>(chart).Series[series].DataPoints.Select(p => p.XValue + "=" + p.YValue));

        [Fact]
        public void TheEmployeesOwnDashboardsAndTheDirectorsPickOfAnEmployee()
        {
            // The data's points are keyed to last year and this year, so the expected labels are
            // built from the clock.
            int year = DateTime.Now.Year;
            StartApp("user");
            Open("Хяналтын самбар", 1);
            Assert.Equal(("95 %", "482 цаг", "63 өдөр", "502 цаг"), (Text("txtWorkedPercent"), Text("txtSumWorkedHour"), Text("txtSumWorkedDay"), Text("txtAllWorked")));
            // 310 + 172 = 482, the sum shown in txtSumWorkedHour.
            Assert.Equal($"{year - 1}=310, {year}=172", Points("chartWorkedHourByYear"));
            // "back" returns to the dashboard grid before the next item opens, so each check reads
            // only the screen just opened.
            device.Do("back", "item gridControl 2");
            Assert.Equal(("12 цаг", "4 цаг"), (Text("txtSumFurlough"), Text("txtFurloughThisYear")));
            Assert.Equal($"{year - 1}=16, {year}=0", Points("chartIllByYear"));
            device.Do("back", "item gridControl 5");
            Assert.Equal("15 өдөр", Text("txtSumVacation"));
            Assert.StartsWith("1=0, 2=0, 3=0, 4=0, 5=0, 6=10,", Points("chartVacationByMonth"));
            device.Do("back", "item gridControl 6");
            Assert.Equal(("82", "89"), (Text("txtKPIPreviousYear"), Text("txtKPIThisYear")));
            device.Do("back", "item gridControl 7");
            Assert.Equal(("500,000₮", "300,000₮"), (Text("txtSumSupply"), Text("txtLastYear")));
            // 380000 + 120000 = 500000, the txtSumSupply above.
            Assert.Equal("Ажлын хувцас=380000, Гутал=120000", Points("chartByType"));
            // Only the director's dashboards carry the employee picker.
            Assert.DoesNotContain("#cdeEmployee", device.Screen());
            device.Do("back", "item gridControl 4");
            Assert.Equal($"{year - 1}=8, {year}=0", Points("chartAbsentByYear"));

            // the director has no payroll of his own; he picks Сараа
            StartApp("admin");
            Open("Хяналтын самбар", 0);
            Assert.Contains("#imgNullSalary", device.Screen());
            // The first tap clears the director himself and the second opens the list to pick
            // from.
            device.Do("tap cdeEmployee/1/0", "tap cdeEmployee/1/0", "item gridControl 1", "menu Сонгох");
            // The average is 7,420,000 / 3 = 2,473,333.33 over her three months.
            Assert.Equal(("7,420,000.00", "2,473,333.33", "520,000.00"), (Text("txtSumMonthly"), Text("txtSumAverage"), Text("txtSumExtraSalary")));
            // 4,800,000 + 2,620,000 = 7,420,000, the txtSumMonthly above.
            Assert.Equal($"{year - 1}=4800000, {year}=2620000", Points("chartMonthlyByYear"));
            // Each year is its own series, labelled with that year.
            Assert.Equal(new[] { (year - 1).ToString(), year.ToString() }, device.Find<SfChart>("chartRewardByMonth").Series.Select(s => s.Label));
        }

        /// <summary>
        /// These are screens 0 and 2..7. The director has no data on them, and back must still
        /// reach the sub-menu.
        /// </summary>
        [Theory]
        [InlineData(0), InlineData(2), InlineData(3), InlineData(4), InlineData(5), InlineData(6), InlineData(7)]
        public void TheDirectorLeavesADashboardOfHisOwnThatHasNoData(int screen)
        {
            StartApp("admin");
            Open("Хяналтын самбар", screen);
            device.Do("back");
            // The check is by the activity's type name.
            Assert.Equal("SubMenuActivity", device.Activity.GetType().Name);
        }
    }
}
