using SolmeVik.Droid.UI;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>Job 3: the generic entity list, entry form, save and delete, on users (a list) and user groups (a tree).</summary>
    public class InfoListTests : IClassFixture<DroidFixture>
    {
        private readonly DroidFixture fixture;

        public InfoListTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void UsersAreAddedEditedAndDeletedOnTheServer()
        {
            using var device = fixture.Open("admin");
            Assert.Contains("[2] locked | Locked User", device.Start(typeof(UserListActivity)));

            device.Input("menu Нэмэх");
            device.Input("type txtId bold");
            device.Input("type txtName Bold Bat");
            device.Input("tap btnSave");
            Assert.Equal("Bold Bat", fixture.Row("SELECT Name FROM [User] WHERE Id = 'bold'")["Name"]);
            Assert.Contains("[3] bold | Bold Bat", device.Input("menu Сэргээх"));

            device.Input("item gridControl 3");
            Assert.Contains("SmartEditText #txtName \"Bold Bat\"", device.Input("menu Засах"));
            device.Input("type txtName Bold Batkhuu");
            device.Input("tap btnSave");
            Assert.Equal("Bold Batkhuu", fixture.Row("SELECT Name FROM [User] WHERE Id = 'bold'")["Name"]);

            device.Input("menu Сэргээх");
            device.Input("item gridControl 3");
            device.Input("menu Засах");
            device.Input("tap btnDelete");
            Assert.Null(fixture.Row("SELECT * FROM [User] WHERE Id = 'bold'"));
            Assert.Contains("Σ Нийт : 3", device.Input("menu Сэргээх"));
        }

        [Fact]
        public void UserGroupsShowAsATreeAndTheChosenGroupIsDeleted()
        {
            using var device = fixture.Open("admin");

            // one root group: the tree shows it, its groups hang below
            var tree = device.Start(typeof(UserGroupListActivity));
            Assert.Contains("NodeLabel \"ALL\"", tree);
            Assert.DoesNotContain("NodeLabel \"ADMIN\"", tree);

            device.Input("item sfTreeView 0");
            var rest = device.Input("menu Устгах");

            Assert.Null(fixture.Row("SELECT * FROM UserGroup WHERE Id = 'ALL'"));
            Assert.Contains("NodeLabel \"ADMIN\"", rest);
            Assert.Contains("NodeLabel \"USER\"", rest);
        }
    }
}
