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
            // Three users are seeded; locked is the third, row [2].
            Assert.Contains("[2] locked | Locked User", device.Start(typeof(UserListActivity)));

            device.Input("menu Нэмэх");
            device.Input("type txtId bold");
            device.Input("type txtName Bold Bat");
            device.Input("tap btnSave");
            Assert.Equal("Bold Bat", fixture.Row("SELECT Name FROM [User] WHERE Id = 'bold'")["Name"]);
            // Refresh rereads the list from the server; the new user is the fourth row, [3].
            Assert.Contains("[3] bold | Bold Bat", device.Input("menu Сэргээх"));

            // Edit acts on the selected row, so the row is selected first.
            device.Input("item gridControl 3");
            Assert.Contains("SmartEditText #txtName \"Bold Bat\"", device.Input("menu Засах"));
            device.Input("type txtName Bold Batkhuu");
            device.Input("tap btnSave");
            Assert.Equal("Bold Batkhuu", fixture.Row("SELECT Name FROM [User] WHERE Id = 'bold'")["Name"]);

            device.Input("menu Сэргээх");
            device.Input("item gridControl 3");
            device.Input("menu Засах");
            // Delete sits in the entry form, not in the list's menu.
            device.Input("tap btnDelete");
            Assert.Null(fixture.Row("SELECT * FROM [User] WHERE Id = 'bold'"));
            // Back to the three seeded users.
            Assert.Contains("Σ Нийт : 3", device.Input("menu Сэргээх"));
        }

        [Fact]
        public void UserGroupsShowAsATreeAreEditedInTheGenericFormAndDeleted()
        {
            using var device = fixture.Open("admin");

            // one root group: the tree shows it, its groups hang below
            var tree = device.Start(typeof(UserGroupListActivity));
            Assert.Contains("NodeLabel \"ALL\"", tree);
            // A child does not show while its parent is collapsed.
            Assert.DoesNotContain("NodeLabel \"ADMIN\"", tree);

            // the list hands its model to the generic entry form
            device.Input("menu 1");
            device.Input("type txtId CASH");
            device.Input("type txtName Кассчин");
            device.Input("tap btnSave");
            Assert.Equal("Кассчин", fixture.Row("SELECT Name FROM UserGroup WHERE Id = 'CASH'")["Name"]);

            device.Input("item sfTreeView 0");
            Assert.Contains("SmartEditText #txtId \"ALL\"", device.Input("menu 2"));
            device.Input("type txtName Бүгд");
            device.Input("tap btnSave");
            Assert.Equal("Бүгд", fixture.Row("SELECT Name FROM UserGroup WHERE Id = 'ALL'")["Name"]);

            device.Input("menu 5");
            device.Input("item sfTreeView 0");
            var rest = device.Input("menu Устгах");

            Assert.Null(fixture.Row("SELECT * FROM UserGroup WHERE Id = 'ALL'"));
            // After the root is deleted, its former children show in the tree.
            Assert.Contains("NodeLabel \"ADMIN\"", rest);
            Assert.Contains("NodeLabel \"USER\"", rest);
        }

        [Fact]
        public void AGroupWithoutAParentShowsAsAnotherRoot()
        {
            // Inserted before the device opens, so the tree reads it on start.
            fixture.Server.Query("INSERT INTO UserGroup (PkId, Id, Name, ParentPkId, Status) VALUES (20, 'GUEST', 'Зочин', NULL, 'Y')");
            try
            {
                using var device = fixture.Open("admin");

                var tree = device.Start(typeof(UserGroupListActivity));

                Assert.Contains("NodeLabel \"GUEST\"", tree);
                // A second root must not raise an error dialog.
                Assert.DoesNotContain("-- dialog", tree);
            }
            finally
            {
                // Removed in finally so the class's other tests see the fixture's data unchanged,
                // even after a failure.
                fixture.Server.Query("DELETE FROM UserGroup WHERE PkId = 20");
            }
        }
    }
}
