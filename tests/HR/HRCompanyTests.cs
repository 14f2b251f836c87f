using System;
using System.Linq;
using Android.StandIn;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J18: the company's information (Байгууллага's screens 0..6) as the employee (user, Сараа of the HR department) sees
    /// it: policies, news, the organization, its departments, today's anniversaries, the honour board and the videos.
    /// </summary>
    public sealed class HRCompanyTests : HRAppTests
    {
        /// <summary>
        /// Every test starts as the user. Screen goes back to the sub menu before opening the next
        /// screen.
        /// </summary>
        public HRCompanyTests() => StartApp("user");

        private string Screen(string command)
        {
            device.Do("back", command);
            return device.Screen();
        }

        [Fact]
        public void PoliciesNewsOrganizationDepartmentsAnniversariesHonourBoardAndVideos()
        {
            Open("Байгууллага", 0);
            // the policies of the whole company and of her department's parent; not the IT department's own
            Assert.Equal(new[] { "Дотоод журам", "Ёс зүйн дүрэм" }, Rows("sgvSeminar", "lblName"));
            device.Do("item sgvSeminar 1");
            // The PDF viewer shows the policy's title and text.
            Assert.Contains("SfPdfViewer #pdfviewer \"Ёс зүйн дүрэм\nАжилтан бүр харилцагчдаа хүндэтгэлтэй хандана.\"", device.Screen());
            device.Do("back", "item sgvSeminar 0");
            Assert.Contains("1. Ажлын цаг 09:00-18:00.", device.Screen());
            device.Do("back");

            var news = Screen("item gridControl 1");
            Assert.Equal(new[] { "Спорт наадам", "Шинэ оффис" }, Rows("sgvNews", "txt_caption"));
            // Pictures come from the test server, whose port is known only at run time, so
            // addresses are built from it.
            Assert.Contains("image <http://127.0.0.1:" + server.Server.Port + "/pictures/hr/office1.png>", news);
            device.Do("item sgvNews 1");
            Assert.Contains("ImageView <http://127.0.0.1:" + server.Server.Port + "/pictures/hr/office2.png>", device.Screen());
            device.Do("back");

            Screen("item gridControl 2");
            Assert.Equal(("Солмевик ХХК", "2009/05/12", "Программ хангамж", "Хамтдаа бүтээе"), (Text("txtName"), Text("txtDate"), Text("txtBusinessType"), Text("txtCatchword")));
            // The company's logo has to load into the image view.
            Assert.NotNull(device.Find<ImageView>("imageView").Drawable);

            var departments = Screen("item gridControl 3");
            Assert.Contains("Node \"Хүний нөөцийн хэлтэс\"", departments);
            Assert.Contains("Node \"Мэдээллийн технологийн хэлтэс\"", departments);

            // the director's birthday is today
            var anniversaries = Screen("item gridControl 4");
            Assert.Contains("SfRotator #birthRotator\n  ImageView <@ic_smart_user>\n  SmartTextView \"" + DateTime.Today.ToString("MM/dd") + "\"\n  SmartTextView \"Дорж\"\n  SmartTextView \"Бат\"", anniversaries);

            Screen("item gridControl 5");
            Assert.Equal(new[] { "Дорж Бат" }, Rows("sgvBestEmployee", "txtEmployeeName"));
            // Tab 2 lists employees of the month; the one seeded is December of last year.
            device.Do("item sfTabView 2");
            Assert.Equal(new[] { "Огноо: " + (DateTime.Today.Year - 1) + " оны 12 сар" }, Rows("sgvEmployeeOfMonth", "txtRewardedDate"));

            // the company's videos, not the IT department's own; the phone's player plays one
            Screen("item gridControl 6");
            Assert.Equal(new[] { "Компанийн танилцуулга", "Галын аюулгүй байдал" }, Rows("sgvData", "txtName"));
            device.Do("item sgvData 1");
            // The video is handed to an outside player by intent, not played in the app.
            Assert.Equal("http://127.0.0.1:" + server.Server.Port + "/videos/hr/fire.mp4", ActivityThread.ExternalIntents.Last().Data.ToString());
        }
    }
}
