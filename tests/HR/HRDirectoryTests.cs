using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J19: the employee and team directory (Байгууллага's screens 7..10): the company's employees as cards or a grid with
    /// search, department and state tags and the contact dialog; the teams; the older generic employee and team lists, whose
    /// rows the director edits.
    /// </summary>
    public sealed class HRDirectoryTests : HRAppTests
    {
        /// <summary>
        /// Starts a fresh app as the given user on Байгууллага's given screen.
        /// </summary>
        private void Start(string user, int screen)
        {
            StartApp(user);
            Open("Байгууллага", screen);
        }

        [Fact]
        public void EmployeesAreSearchedAndShownTeamsListedAndTheGenericRowsEdited()
        {
            Start("user", 7);
            Assert.Equal(new[] { "Бат", "Сараа" }, Rows("sgvEmployee", "txtEmployeeName"));
            Assert.Contains("SmartTextView #txtName \"Хүний нөөцийн хэлтэс\"\n    SmartTextView #txtCount \"1\"", device.Screen());
            // The Latin query still finds Сараа as the first row, which the dialog's name
            // confirms.
            device.Do("type svEmployee saraa", "tap sgvEmployee/0");
            Assert.Equal(("Ганболд", "Сараа", "77001124", "Ажиллаж буй"), (Text("txtParentName"), Text("txtName"), Text("txtPhone"), Text("txtEmployeeState")));
            // the grid groups them by department; a row's swipe opens the same dialog
            device.Do("tap btnClose", "type svEmployee", "menu Грид", "swipe sdgEmployee 0", "button Дэлгэрэнгүй");
            Assert.Equal(("Бат", "bat@solmevik.mn"), (Text("txtName"), Text("txtMail")));

            device.Do("tap btnClose", "back", "item gridControl 8");
            // On this screen Сараа is listed twice. The tag below narrows the list to a single
            // row.
            Assert.Equal(new[] { "Сараа", "Сараа" }, Rows("sgvEmployee", "txtEmployeeName"));
            Assert.Contains("SmartTextView #txtName \"Сонгон шалгаруулалтын баг\"", device.Screen());
            // a team's tag shows its members alone; a member's card hides the e-mail
            device.Do("tap smartTagCollection/1");
            Assert.Single(Rows("sgvEmployee", "txtEmployeeName"));
            device.Do("tap sgvEmployee/0");
            Assert.Equal("Сараа", Text("txtName"));
            Assert.DoesNotContain("#txtMail", device.Screen());

            Start("admin", 9);
            // Row 1 of the generic list is the employee whose PkId is 2, as the query below
            // checks.
            device.Do("swipe gridControl 1", "button ЗАСАХ", "type txtName Сарантуяа", "tap btnSave");
            Assert.Equal("Сарантуяа", server.Value("SELECT Name FROM Employee WHERE PkId = 2"));
            // The renamed team is PkId 1 and stays first in the list.
            device.Do("back", "item gridControl 10", "menu Засах", "type txtName HR систем", "tap btnSave");
            Assert.Equal(new[] { "HR систем", "Мобайл хөгжүүлэлтийн баг" }, Rows("listView", "txtName"));
            Assert.Equal("HR систем", server.Value("SELECT Name FROM Team WHERE PkId = 1"));
        }
    }
}
