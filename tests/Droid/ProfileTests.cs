using System.Collections.Generic;
using SolmeVik.Droid.UI;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>Job 5: the user's profile and the change of password.</summary>
    public class ProfileTests : IClassFixture<DroidFixture>
    {
        private readonly DroidFixture fixture;

        public ProfileTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ProfileShowsTheUserAndTheCompanyItIsGiven()
        {
            using var device = fixture.Open("admin");

            // The company name arrives as an extra with its quotes and is shown without them.
            var profile = device.Start(typeof(UserProfileActivity), new Dictionary<string, object> { ["CompanyName"] = "\"Хаан ресторан\"" });

            Assert.Contains("TextView #txtUserId \"admin\"", profile);
            Assert.Contains("TextView #txtUserName \"Administrator\"", profile);
            Assert.Contains("TextView #txtConnectionCompanyName \"Хаан ресторан\"", profile);
            Assert.Contains("== Түлхүүр үг өөрчлөх (UserChangePassword)", device.Input("tap btnChangePass"));
        }

        [Fact]
        public void PasswordChangesWhenTheCurrentOneIsRightAndTheNewOneRepeated()
        {
            using var device = fixture.Open("user");
            device.Start(typeof(UserChangePassword));

            device.Input("type txtCurrentPassword user");
            device.Input("type txtPassword secret1");
            device.Input("type txtPasswordRe secret2");
            // a warning: the message starts with "\r"
            Assert.Contains("TextView #tvMessage \"\rШинэ нууц үг давтсантай таарахгүй байна.\"", device.Input("tap btnSave"));
            // The message dialog is closed before the next input reaches the form.
            device.Input("button Хаах");

            // txtPassword still holds secret1 from above, so the repeat now matches and only the
            // current password is wrong.
            device.Input("type txtCurrentPassword wrong");
            device.Input("type txtPasswordRe secret1");
            Assert.Contains("TextView #tvMessage \"Одоогийн нууц үг буруу байна.\"", device.Input("tap btnSave"));
            device.Input("button Хаах");
            // A refused change leaves the stored password as it was.
            Assert.Equal("user", fixture.Row("SELECT Password FROM [User] WHERE Id = 'user'")["Password"]);

            // With all three fields right, the new password is stored.
            device.Input("type txtCurrentPassword user");
            device.Input("tap btnSave");
            Assert.Equal("secret1", fixture.Row("SELECT Password FROM [User] WHERE Id = 'user'")["Password"]);
        }
    }
}
