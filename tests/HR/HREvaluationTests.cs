using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Com.Syncfusion.Charts;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J12: KPI values, and the 360° evaluation: the director (admin, Бат) rates the employee (user, Сараа), who then sees
    /// her averages. The evaluation has three properties; Сараа has rated Бат already.
    /// </summary>
    public sealed class HREvaluationTests : HRAppTests
    {
        [Fact]
        public void KpiValuesAndAThreeSixtyRatingSavedAndShownInTheEmployeesResults()
        {
            StartApp("user");
            Open("Үнэлгээ", 0);
            // The screen is captured once and both KPI lines are read from that capture.
            var kpi = device.Screen();
            // Arithmetically, 50 × 90 / 100 = 45 in this row.
            Assert.Contains("[0] Төлөвлөгөөний биелэлт | 50 | 90 | 45 | Сарын ажлын төлөвлөгөө", kpi);
            Assert.Contains("Σ Нийт: 89", kpi);

            // the director rates Сараа's three properties 5, 4 and 5
            StartApp("admin");
            Open("Үнэлгээ", 1);
            // The first item opens the evaluation, whose list then holds the employees to rate.
            // The same index then opens Сараа.
            device.Do("item sgvSeminar 0");
            Assert.Equal(("Ганболд Сараа", "Үнэлээгүй"), (device.Find<TextView>("sgvSeminar/0/tvEmpFullName").Text, device.Find<TextView>("sgvSeminar/0/tvState").Text));
            device.Do("item sgvSeminar 0");
            foreach (var (row, stars) in new[] { (0, 5), (1, 4), (2, 5) })
                device.Do("double gridControl " + row, "item sfRating " + stars, "tap btnOK");
            // (5 + 4 + 5) / 3 = 4.666…, shown as 4.67.
            Assert.Contains("Σ Дундаж: 4.67", device.Screen());
            device.Do("tap btnSave");
            Assert.Equal("Үнэлсэн", device.Find<TextView>("sgvSeminar/0/tvState").Text);
            // The header is found by EmployeePkId 2. Its line values are concatenated in a single
            // string.
            var saved = server.Server.Query("SELECT EvaluateEmployeePkId, MultiRaterEvaluationHeaderPkId, (SELECT GROUP_CONCAT(MultiRaterEvaluationValue) FROM MultiRaterEvaluationSaveLine l WHERE l.DocumentPkId = h.DocumentPkId) FROM MultiRaterEvaluationSaveHeader h WHERE EmployeePkId = 2").Rows[0];
            // The rater is PkId 1, Бат.
            Assert.Equal((1L, 700L, "5,4,5"), ((long)saved[0], (long)saved[1], (string)saved[2]));

            StartApp("user");
            Open("Үнэлгээ", 2);
            Assert.Equal("Хамтын ажиллагаа=5, Санаачилга=4, Харилцаа=5",
                string.Join(", ", device.Find<SfChart>("sfChart").Series[0].DataPoints.Select(p => p.XValue + "=" + p.YValue)));
            Assert.Contains("Σ Дундаж: 4.67", device.Screen());
        }
    }
}
