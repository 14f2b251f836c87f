using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>J3: the employee's HR records (Миний мэдээлэл's screens 4..11), and a director's look at another employee's.</summary>
    public sealed class HRRecordsTests : HRAppTests
    {
        /// <summary>
        /// Goes back to the records grid, opens the given item and returns the new screen's text.
        /// </summary>
        private string Screen(string command)
        {
            device.Do("back", command);
            return device.Screen();
        }

        [Fact]
        public void DecisionsContractsPunishmentsRewardsCoinsCareerPositionAssetsAndStatistics()
        {
            StartApp("user");
            device.Do("item sgvMenu 0", "item gridControl 4");
            Assert.Equal(new[] { "Б/45", "Б/12" }, Rows("lvDecision", "lblNumber"));
            device.Do("tap lvDecision/1/btnFileDownload");
            Assert.Equal("Файл татагдаж эхэллээ ..", device.Toast);
            // The newest download is the file just fetched, and its first line names the record.
            Assert.Equal("Б/12 тушаал", File.ReadLines(DownloadManager.Downloads.Last()).First());
            device.Do("tap llRelativeDecisions");
            Assert.Equal(new[] { "А/07" }, Rows("lvDecision", "lblNumber"));
            device.Do("item sfTabView 1");
            Assert.Equal(new[] { "ХГ-2018/31" }, Rows("lvContract", "lblNumber"));
            device.Do("tap lvContract/0/btnFileDownload");
            Assert.Equal("ХГ-2018/31 Хөдөлмөрийн гэрээ", File.ReadLines(DownloadManager.Downloads.Last()).First());

            Assert.Contains("punishmentText \"Ажлын цагийг зөрчсөн\"", Screen("item gridControl 5"));
            Assert.Contains("[0] Мөнгөн | Жилийн урамшуулал | 2024/12/25 | Төлөвлөгөө биелүүлсэн | 300,000", Screen("item gridControl 6"));
            Assert.Contains("#txtCoinAmount \"125.50\"", Screen("item gridControl 7"));

            var career = Screen("item gridControl 8");
            Assert.Contains("Node \"3 · Хүний нөөцийн захирал / Удирдах\"", career);
            // Item 1 of the career diagram opens that position's details.
            device.Do("item diagram_control 1");
            Assert.Equal(("Хүний нөөцийн менежер", "3 жилийн туршлага"), (Text("txtPositionName"), Text("txtRequirements")));
            // This returns to the diagram. The next Screen call's back then reaches the grid.
            device.Do("back");

            Assert.Contains("Чиг үүрэг: ажилтны хөдөлгөөн, цалин, сургалтыг зохион байгуулах.", Screen("item gridControl 9"));

            // The assets are read as rows rather than as a dump, so this step is written out.
            device.Do("back", "item gridControl 10");
            Assert.Equal(new[] { "PH-0102", "NB-0031" }, Rows("sgvAsset", "txt_assetCode"));
            device.Do("tap sgvAsset/1");
            // The picture is loaded from the test server, so its port is part of the address.
            Assert.Contains("ImageView <http://127.0.0.1:" + server.Server.Port + "/pictures/hr/nb.png>", device.Screen());
            device.Do("tap btnClose");

            Assert.Contains("[1] Гүйцэтгэл | 88", Screen("item gridControl 11"));
        }

        [Fact]
        public void ADirectorChoosesAnEmployeeOfHisDepartments()
        {
            StartApp("admin");
            device.Do("item sgvMenu 0", "item gridControl 7");
            // These are the director's own coins. After Сараа is picked, the value is hers.
            Assert.Equal("40.00", Text("txtCoinAmount"));
            // the first tap clears the director himself, the second opens the list
            device.Do("tap cdeEmployee/1/0", "tap cdeEmployee/1/0", "item gridControl 1", "menu Сонгох");
            Assert.Equal("125.50", Text("txtCoinAmount"));
        }
    }
}
