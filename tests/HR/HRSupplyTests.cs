using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>J21: the employee's (user, Сараа) supply items, and the older benefits list of a period and type.</summary>
    public sealed class HRSupplyTests : IDisposable
    {
        private readonly HRServerFixture server = new HRServerFixture();
        private readonly Device device;

        public HRSupplyTests() => device = server.StartApp("user");

        public void Dispose()
        {
            device.Dispose();
            server.Dispose();
        }

        private string[] Rows(string target, string child) =>
            Enumerable.Range(0, device.Find<AdapterView>(target).Count).Select(i => device.Find<TextView>(target + "/" + i + "/" + child).Text).ToArray();

        [Fact]
        public void HerSupplyItemsAndThisMonthsBenefitsByType()
        {
            device.Do("item sgvMenu " + HRCompanyTests.Tile(device, "Ажилтны үйлчилгээ"), "item gridControl 3");
            Assert.Equal(new[] { "Чихэвч", "Ажлын куртка" }, Rows("sgvData", "txtItemName"));
            Assert.Equal(new[] { "12", "24" }, Rows("sgvData", "txtUsegeNorm"));

            // this month's benefits (not last year's), then one type of them
            device.Do("back", "item gridControl 4");
            var screen = device.Screen();
            Assert.Contains("[0] Шатахууны хөнгөлөлт | Сарын шатахуун", screen);
            Assert.Contains("Σ 240,000.00", screen);
            device.Do("button Шүүлт", "item cmbSupplyType 1", "tap btnRefresh");
            screen = device.Screen();
            Assert.Contains("[0] Фитнессийн эрх | Улирлын эрх", screen);
            Assert.DoesNotContain("[1]", screen);
            Assert.Contains("Σ 90,000.00", screen);
        }
    }
}
