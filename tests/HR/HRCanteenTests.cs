using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J22: the canteen: the employee (user, Сараа) orders from today's menu and then shows her QR code; the canteen's
    /// (admin) list of a day's orders.
    /// </summary>
    public sealed class HRCanteenTests : HRAppTests
    {
        private void Start(string user, int screen)
        {
            // Screen 5 is the employee's order; screen 6 is the canteen's list.
            StartApp(user);
            Open("Ажилтны үйлчилгээ", screen);
        }

        [Fact]
        public void TodaysDishesAreOrderedOnceTheQrShownAndTheCanteenListsTheDaysOrders()
        {
            Start("user", 5);
            // хуушуур is cooked at the weekend only
            var weekend = DateTime.Today.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday;
            Assert.Equal(weekend ? new[] { "Цуйван", "Ногоотой шөл", "Хуушуур" } : new[] { "Цуйван", "Ногоотой шөл" }, Rows("sgvFoodMenu", "txt_name"));
            // Ordering with no quantities only shows a toast.
            device.Do("tap btnOrder");
            Assert.Equal("Захиалах хоолныхоо тоо хэмжээг оруулна уу.", device.Toast);
            // Two of the first dish and one of the second make 3.
            device.Do("tap sgvFoodMenu/0/btn_inc", "tap sgvFoodMenu/0/btn_inc", "tap sgvFoodMenu/1/btn_inc", "tap btnOrder");
            Assert.Equal(("Захиалгын огноо: " + DateTime.Today.ToString("yyyy/MM/dd"), "Тоо: 3"), (Text("txtDate"), Text("txtTotal")));
            // Clearing the second line leaves only two of the first dish saved for EmployeePkId 2.
            device.Do("tap lvFoodOrder/1/imgBtnClearQty", "tap btnSave");
            Assert.Equal("Захиалга амжилттай.", device.Toast);
            Assert.Equal("Цуйван 2", server.Value("SELECT group_concat(FoodName || ' ' || FoodQty) FROM FoodOrder WHERE EmployeePkId = 2 AND date(OrderDate) = date('now', 'localtime')"));
            // ordered today: her QR code instead of the menu
            Assert.NotNull(device.Find<ImageView>("imgQr").Drawable);
            Assert.DoesNotContain("sgvFoodMenu", device.Screen());

            Start("admin", 6);
            var orders = device.Screen();
            Assert.Contains("SmartTextView #txtName \"Цуйван\"\n    SmartTextView #txtCount \"2\"", orders);
            Assert.Contains("Ганболд Сараа | Цуйван | 2", orders);
            Assert.Contains("Σ Нийт: 3", orders);
            // The day before holds orders of its own, seeded on the server.
            device.Do("tap dteFilter/SmartTextView", "type DatePicker " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), "button OK");
            Assert.Contains("[0] Ганболд Сараа | Ногоотой шөл | 2", device.Screen());
        }
    }
}
