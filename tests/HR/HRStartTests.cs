using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Firebase.Messaging;
using SolmeVik.HREmployeeMobile;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>J1: the start, the password reset from the login screen, the sign-in's own part, the main screen's menus and the app's shortcuts.</summary>
    public sealed class HRStartTests : HRAppTests
    {
        /// <summary>
        /// The tile names in adapter order. Tests compare positions, so that order matters.
        /// </summary>
        private string[] Tiles() => Enumerable.Range(0, device.Find<AdapterView>("sgvMenu").Count)
            .Select(i => device.Find<TextView>("sgvMenu/" + i + "/txtMenuName").Text).ToArray();

        [Fact]
        public void PasswordResetThenSignInOpensTheMainScreenWithTheDirectorsMenus()
        {
            // The device is launched without signing in, so the login screen itself is tested.
            device = server.Launch();
            Assert.Equal("LoginActivity", device.Activity.GetType().Name);

            // The user name is typed first: the reset screen takes it over from the login screen.
            device.Do("type txtUser user", "tap txtResetPassword");
            Assert.Equal("user", device.Find<TextView>("txtUser").Text);
            device.Do("tap btnReset");
            Assert.Equal("Таны нууц үгийг таны мэйл хаягруу илгээлээ", device.Toast);
            Assert.Equal("LoginActivity", device.Activity.GetType().Name);
            // The reset only proves the stored password changed. Its new value is unknown, so the
            // sign-in below uses the other account.
            Assert.NotEqual("user", server.Value("SELECT Password FROM [User] WHERE Id = 'user'"));

            device.Session("admin", "admin");
            Assert.Equal("MainActivity", device.Activity.GetType().Name);
            // Only the first three tiles are checked for order.
            Assert.Equal(new[] { "Миний мэдээлэл", "Хүсэлт", "Хүсэлт шийдвэрлэх" }, Tiles().Take(3));
            // the sign-in's own part: the director's departments and his employee row; the company's topic
            Assert.Equal(3, HREmployeeMobileApplicationController.DirectorDepartments.Count);
            Assert.Equal("Бат", HREmployeeMobileApplicationController.CurrentEmployee.Name);
            Assert.Contains("SOLMEVIKTEST", FirebaseMessaging.Instance.Topics);

            // Tile 2 is the approvals tile, which a director's menu has and an employee's menu
            // lacks.
            device.Do("item sgvMenu 2");
            Assert.Equal("Хүсэлт шийдвэрлэх", device.Activity.Title);
        }

        [Fact]
        public void AnEmployeeHasNoApprovalsAndANotificationOpensItsScreenAfterSignIn()
        {
            device = server.Launch();
            // The link extra names the screen to open. It is opened only once the sign-in that
            // follows succeeds.
            device.Start("SolmeVik.HREmployeeMobile;SolmeVik.HREmployeeMobile.SplashActivity", "androidLink=SolmeVik.HREmployeeMobile;Activities.LeaveRequestActivity");
            device.Session("user", "user");
            Assert.Equal("LeaveRequestActivity", device.Activity.GetType().Name);

            device.Do("back");
            Assert.Equal("MainActivity", device.Activity.GetType().Name);
            Assert.DoesNotContain("Хүсэлт шийдвэрлэх", Tiles());
            // She heads no department, which is why the approvals tile is missing.
            Assert.Empty(HREmployeeMobileApplicationController.DirectorDepartments);
        }

        [Fact]
        public void EachShortcutOpensItsScreenSignedInAndAfterSigningIn()
        {
            StartApp("user");
            // Each shortcut paired with the class name of the screen it must open.
            foreach (var (shortcut, screen) in new[] { ("EmployeeLeave", "LeaveLineActivity"), ("EmployeeVacation", "VacationLineActivity"),
                ("EmployeeOtherLeave", "OtherLeaveLineActivity"), ("EmployeeOtherRequest", "OtherRequestLineActivity"), ("FoodOrder", "FoodOrderActivity") })
            {
                device.Do("shortcut " + shortcut);
                Assert.Equal(screen, device.Activity.GetType().Name);
                // signed out: the splash, then the login; its screen after signing in
                device.Do("back", "menu Гарах", "shortcut " + shortcut);
                Assert.Equal("LoginActivity", device.Activity.GetType().Name);
                device.Session("user", "user");
                // Reaching the screen after signing in must leave no dialog open.
                Assert.Equal((screen, 0), (device.Activity.GetType().Name, device.Dialogs.Count));
            }
        }
    }
}
