using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J10: the employee's (user, Сараа) salary card by year and month, and what she owes the company and it owes her, with
    /// each account's lines. Her accounts: a loan (600 000 last month, 200 000 repaid this month) and her salary
    /// (2 325 780 due this month, 1 000 000 paid in advance).
    /// </summary>
    public sealed class HRSalaryTests : HRAppTests
    {
        /// <summary>
        /// Every test here starts signed in as the employee.
        /// </summary>
        public HRSalaryTests() => StartApp("user");

        [Fact]
        public void SalaryCardOfTheChosenMonthAndThePayablesAndReceivablesWithTheirLines()
        {
            Open("Цалин", 0);
            Assert.Contains("[2] Урамшуулал | 300,000.00", device.Screen());
            Assert.Contains("[7] Үлдэгдэл | 1,325,780.00", device.Screen());

            // Last month, which falls in the previous year in January. The filter shows the month
            // with no leading zero.
            var last = DateTime.Now.AddMonths(-1);
            device.Do("tap txtFilter", "type pickerYear " + last.Year, "type pickerMonth " + last.Month, "button Сонгох");
            Assert.Equal(last.Year + "/" + last.Month, Text("txtFilter"));
            var card = device.Screen();
            Assert.Contains("[1] НДШ | 287,500.00", card);
            Assert.Contains("[5] Үлдэгдэл | 991,250.00", card);
            // The bonus line belongs only to this month's card.
            Assert.DoesNotContain("Урамшуулал", card);

            device.Do("back", "item gridControl 1");
            // 600 000 loan − 200 000 repaid = 400 000 she owes. 2 325 780 due − 1 000 000 advance
            // = 1 325 780 owed to her.
            Assert.Equal(("400,000 ₮", "1,325,780 ₮"), (Text("txtPayAmount"), Text("txtReceiveAmount")));
            device.Do("item sfTabView 1");
            Assert.Equal(("Ажилтны авлага", "600,000.00", "400,000.00"), (Text("lvPayable/0/lblAccountName"), Text("lvPayable/0/lblBegBal"), Text("lvPayable/0/lblAndSymbol")));
            device.Do("item sfTabView 2", "item lvReceivable 0");
            Assert.Equal(("Цалингийн өглөг", "0.00", "1,325,780.00"), (Text("txtAccountName"), Text("txtBegBal"), Text("txtEndBal")));
            // The salary account's lines: the 2 325 780 due, then the 1 325 780 balance after the
            // advance.
            Assert.Equal(new[] { "2,325,780.00", "1,325,780.00" },
                Enumerable.Range(0, 2).Select(i => Text("lvPayRec/" + i + "/lblAndSymbol")));
        }
    }
}
