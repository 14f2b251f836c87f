using Android.Widget;
using SolmeVik.Droid.UI;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>
    /// Job 4: the lookup (CodeEdit) and the checkbox-list picker. No shared screen hosts them, so a screen hosts them as
    /// the apps' report and document screens do: a user lookup (code edit config MobileUser, users of group 2) and a
    /// user-group picker.
    /// </summary>
    public class LookupTests : IClassFixture<DroidFixture>
    {
        /// <summary>
        /// A bare screen for the two controls; public fields let the tests reach them through
        /// device.Activity.
        /// </summary>
        public class LookupHostActivity : BaseAppCompatActivity
        {
            public CodeEdit cdeUser;
            public SmartCheckboxList sclGroup;
            public string SelectedGroups;

            public override void InitControls()
            {
                base.InitControls();

                cdeUser = new CodeEdit(this, null);
                // Only users of group 2 are offered, so admin is absent from the list.
                cdeUser.SolmeVik.CodeEditId = "MobileUser";
                cdeUser.SolmeVik.Criteria = "UserGroupPkId = 2";

                // The Criteria leaves out groups without a parent, so the dialog omits Бүх
                // хэрэглэгч.
                sclGroup = new SmartCheckboxList(this) { Title = "Бүлэг", TableName = "UserGroup", Criteria = "ParentPkId IS NOT NULL", ValueMember = "Id", DisplayMember = "Name" };
                // Value holds the chosen ValueMember ids joined by commas, as ADMIN,USER.
                sclGroup.SelectionChangedEvent += (sender, args) => SelectedGroups = args.Value;

                var layout = new LinearLayout(this) { Orientation = Orientation.Vertical };
                layout.AddView(cdeUser);
                layout.AddView(sclGroup);
                SetContentView(layout);
            }
        }

        private readonly DroidFixture fixture;

        public LookupTests(DroidFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void CodeEditOpensItsListWithItsCriteriaAndFillsWithTheChosenRow()
        {
            using var device = fixture.Open("admin");
            device.Start(typeof(LookupHostActivity));

            var list = device.Input("tap CodeEdit/1/0");
            Assert.Contains("== Хэрэглэгчийн жагсаалт (UserListActivity)", list);
            // Сонгох in the menu shows the list was opened for choosing.
            Assert.Contains("Сонгох", list);
            Assert.Contains("[0] user | Bat Dorj", list);
            Assert.Contains("[1] locked | Locked User", list);
            Assert.DoesNotContain("admin", list);

            device.Input("item gridControl 0");
            // The chosen row shows as id-name in the disabled field; user's PkId is 2.
            Assert.Contains("SmartEditText \"user-Bat Dorj\" disabled", device.Input("menu Сонгох"));
            var host = (LookupHostActivity)device.Activity;
            Assert.Equal(2, host.cdeUser.GetPkId());

            // Filling by key does not apply the Criteria: admin, left out of the list, still
            // fills. Locked is PkId 3.
            device.Run(() => host.cdeUser.FillByPkId(1));
            Assert.Equal("admin", host.cdeUser.GetId());
            device.Run(() => host.cdeUser.FillById("locked"));
            Assert.Equal(3, host.cdeUser.PkId);
            Assert.Contains("\"locked-Locked User\"", device.Screen());
        }

        [Fact]
        public void CheckboxListPicksSeveralRowsAndFillsFromValues()
        {
            using var device = fixture.Open("admin");
            device.Start(typeof(LookupHostActivity));
            var host = (LookupHostActivity)device.Activity;

            var dialog = device.Input("tap SmartCheckboxList/0");
            Assert.Contains("\"Бүлэг\"", dialog);
            Assert.Contains("[ ] \"Administrators\"", dialog);
            Assert.Contains("[ ] \"Users\"", dialog);
            Assert.DoesNotContain("Бүх хэрэглэгч", dialog);

            // Each check ticks one row; together they give the joined text and values.
            device.Input("check llList/0");
            device.Input("check llList/1");
            Assert.Contains("SmartTextView \"Administrators, Users\"", device.Input("tap btnSelect"));
            Assert.Equal("ADMIN,USER", host.SelectedGroups);

            // FillValues replaces the selection, and the dialog opens with it ticked.
            device.Run(() => host.sclGroup.FillValues("USER"));
            Assert.Equal("USER", host.sclGroup.GetSelectedValues());
            Assert.Contains("[x] \"Users\"", device.Input("tap SmartCheckboxList/0"));
        }

        [Fact]
        public void ACodeEditsListSearchesOnTheServerAndAPlainListAmongItsRows()
        {
            using var device = fixture.Open("admin");
            device.Start(typeof(LookupHostActivity));
            device.Input("tap CodeEdit/1/0");

            // a user saved elsewhere after the list was read: the code edit's list (UseMobilePager) asks the server
            fixture.Server.Query("INSERT INTO [User] (PkId, Id, Name, UserGroupPkId) VALUES (10, 'saraa', 'Saraa Bold', 2)");
            device.Input("type SmartEditText Saraa");
            var searched = Searched(device);
            Assert.Contains("[0] saraa | Saraa Bold", searched);
            Assert.Contains("Σ Нийт : 1", searched);

            device.Input("back");
            device.Start(typeof(UserListActivity));
            // A plain list searches only the rows it read: saran, inserted after, is not found,
            // while saraa from before is.
            fixture.Server.Query("INSERT INTO [User] (PkId, Id, Name, UserGroupPkId) VALUES (11, 'saran', 'Saran Dorj', 2)");
            device.Input("type SmartEditText Sara");
            searched = Searched(device);
            Assert.Contains("saraa | Saraa Bold", searched);
            Assert.DoesNotContain("Saran", searched);
        }

        /// <summary>The screen once the list has searched: it does 1.2 s after the last key, so the wait is for a longer quiet.</summary>
        private static string Searched(AndroidHost.Device device)
        {
            // 2500 ms outlasts the 1.2 s search delay; the usual 150 ms is put back for later
            // steps.
            device.QuietMillis = 2500;
            device.WaitIdle();
            device.QuietMillis = 150;
            return device.Screen();
        }
    }
}
