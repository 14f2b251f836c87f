using System.Reflection;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.BusinessLogic;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>Job 1: signing in on the login screen, the licence refusal that follows, and signing out.</summary>
    public class LoginTests : IClassFixture<DroidFixture>
    {
        private readonly DroidFixture fixture;

        public LoginTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void GoodPasswordReachesTheMainScreenThenTheLicenceRefusalLogsOut()
        {
            // a fresh app run: its first sign-in starts the licence check
            typeof(AuthenticationLogic).GetField("isCheckLicenseActive", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            // Cleared so the assertion below sees the main screen this sign-in makes, not one left
            // by an earlier test.
            ActivityUtils.MainActivity = null;
            using var device = fixture.Open();
            device.Launch();

            device.Input("type txtUser admin");
            device.Input("type txtPassword admin");
            device.Input("tap btnLogin");

            Assert.IsType<BaseMainActivity>(ActivityUtils.MainActivity);
            // The licence refusal destroys the main screen and returns to login.
            Assert.True(ActivityUtils.MainActivity.IsDestroyed);
            Assert.IsType<BaseLoginActivity>(device.Activity);
            // The sign-out is kept in local config while the last user id stays.
            Assert.Equal("Y", fixture.LocalConfig("IsLoggedOut"));
            Assert.Equal("admin", fixture.LocalConfig("LoggedUserId"));
            Assert.Null(ApplicationController.CurrentUser);
        }

        [Fact]
        public void WrongPasswordShowsTheServersMessage()
        {
            using var device = fixture.Open();
            device.Launch();

            device.Input("type txtUser admin");
            device.Input("type txtPassword nope");
            var screen = device.Input("tap btnLogin");

            Assert.Contains("TextView #tvMessage \"Нэвтрэх нэр эсвэл нууц үг буруу байна.\"", screen);
            // A refused password keeps the login screen.
            Assert.IsType<BaseLoginActivity>(device.Activity);
        }

        [Fact]
        public void LogOutFromTheMainScreensMenu()
        {
            using var device = fixture.Open("user");
            Assert.Contains("TextView #txtUserName \"Bat Dorj\"", device.Start(typeof(BaseMainActivity)));

            device.Input("menu Гарах");

            Assert.IsType<BaseLoginActivity>(device.Activity);
            Assert.Equal("Y", fixture.LocalConfig("IsLoggedOut"));
            Assert.Null(ApplicationController.CurrentUser);
        }
    }
}
