using System.Linq;
using Android.Widget;
using SolmeVik.Droid.UI;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>Job 2: the home tiles and the sub menu, and the permissions that decide what a user's group sees.</summary>
    public class MenuTests : IClassFixture<DroidFixture>
    {
        private readonly DroidFixture fixture;

        public MenuTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>The main screen with the navigation's Home opened (an app's own menus come before it).</summary>
        private static string OpenHome(AndroidHost.Device device)
        {
            device.Start(typeof(BaseMainActivity));
            var navigation = device.Find<ListView>("lvMenu");
            // Found by its text, since an app's own menus before Home shift its index.
            int row = Enumerable.Range(0, navigation.Count).First(i => device.Find<TextView>("lvMenu/" + i).Text == "Нүүр");
            return device.Input("item lvMenu " + row);
        }

        [Fact]
        public void HomeTilesOpenTheSubMenuAndItsScreens()
        {
            using var device = fixture.Open("admin");

            var home = OpenHome(device);
            Assert.Contains("== Нүүр (BaseMainActivity)", home);
            // Admin sees all seven tiles.
            Assert.Contains("SmartGridView #sgvMenu (7 items)", home);
            Assert.Contains("[0] imageView <@ic_list> · txtMenuName \"Удирдлага\"", home);
            Assert.Contains("[6] imageView <@ic_list> · txtMenuName \"Видео хичээл\"", home);

            var subMenu = device.Input("item sgvMenu 0");
            Assert.Contains("== Удирдлага (SubMenuActivity)", subMenu);
            Assert.Contains("[0] [image] | Хэрэглэгч | [image]", subMenu);
            Assert.Contains("[1] [image] | Хэрэглэгчийн бүлэг | [image]", subMenu);

            Assert.Contains("== Хэрэглэгчийн бүлгийн жагсаалт (UserGroupListActivity)", device.Input("item gridControl 1"));
            device.Input("back");
            device.Input("back");
            // Tile 5 is the tax payer screen.
            Assert.Contains("== Татвар төлөгч (TaxPayerActivity)", device.Input("item sgvMenu 5"));
        }

        [Fact]
        public void AGroupSeesTheMenusAndButtonsItHasPermissionsOn()
        {
            using var device = fixture.Open("user");

            OpenHome(device);
            var subMenu = device.Input("item sgvMenu 0");
            Assert.Contains("[0] [image] | Хэрэглэгч | [image]", subMenu);
            // The user's group has no permission on user groups, so the sub menu omits them.
            Assert.DoesNotContain("Хэрэглэгчийн бүлэг", subMenu);

            // no Add, Edit or Delete on the users: only the refresh, and no swipe buttons
            var list = device.Input("item gridControl 0");
            // The newline shows Сэргээх is the only menu item.
            Assert.Contains("menu: Сэргээх\n", list);
            Assert.DoesNotContain("ЗАСАХ", device.Input("swipe gridControl 0"));

            // Signing in again as admin on the same device shows the full menu and swipe buttons
            // on the same list.
            device.Session("admin", "admin");
            Assert.Contains("menu: Сэргээх | Нэмэх | Засах | Устгах", device.Start(typeof(UserListActivity)));
            var swiped = device.Input("swipe gridControl 0");
            Assert.Contains("\"ЗАСАХ\"", swiped);
            Assert.Contains("\"УСТГАХ\"", swiped);
        }
    }
}
