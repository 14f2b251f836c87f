using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>J21: the employee's (user, Сараа) supply items, and the older benefits list of a period and type.</summary>
    public sealed class HRSupplyTests : HRAppTests
    {
        /// <summary>
        /// Every test here starts signed in as the employee.
        /// </summary>
        public HRSupplyTests() => StartApp("user");

        [Fact]
        public void HerSupplyItemsAndThisMonthsBenefitsByType()
        {
            Open("Ажилтны үйлчилгээ", 3);
            // Her items in the order the grid shows them, with each item's usage norm below.
            Assert.Equal(new[] { "Чихэвч", "Ажлын куртка" }, Rows("sgvData", "txtItemName"));
            Assert.Equal(new[] { "12", "24" }, Rows("sgvData", "txtUsegeNorm"));

            // this month's benefits (not last year's), then one type of them
            device.Do("back", "item gridControl 4");
            var screen = device.Screen();
            Assert.Contains("[0] Шатахууны хөнгөлөлт | Сарын шатахуун", screen);
            // The sum is taken over the rows shown.
            Assert.Contains("Σ 240,000.00", screen);
            device.Do("button Шүүлт", "item cmbSupplyType 1", "tap btnRefresh");
            screen = device.Screen();
            Assert.Contains("[0] Фитнессийн эрх | Улирлын эрх", screen);
            // After filtering by one type, a single row is left.
            Assert.DoesNotContain("[1]", screen);
            Assert.Contains("Σ 90,000.00", screen);

            // her director picks her: her items, not his
            StartApp("admin");
            Open("Ажилтны үйлчилгээ", 3);
            device.Do("tap cdeEmployee/1/0", "tap cdeEmployee/1/0", "item gridControl 1", "menu Сонгох");
            Assert.Equal(new[] { "Чихэвч", "Ажлын куртка" }, Rows("sgvData", "txtItemName"));
        }
    }
}
