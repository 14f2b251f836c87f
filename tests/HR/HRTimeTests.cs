using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J8 and J9: the employee (user, Сараа) registers her time by location, QR code and Wi-Fi, and sees her attendance, time
    /// balance and time control. Her places: the head office (47.9185, 106.9177; 100 m) and the branch (47.9077, 106.8833; 150 m).
    /// </summary>
    public sealed class HRTimeTests : HRAppTests
    {
        /// <summary>
        /// Every test here starts signed in as the employee.
        /// </summary>
        public HRTimeTests() => StartApp("user");

        /// <summary>
        /// Clears the location and puts back the Wi-Fi values Android reports when no network is
        /// known, so the next test inherits neither.
        /// </summary>
        public override void Dispose()
        {
            device.Input("gps");
            device.Input("wifi 02:00:00:00:00:00 <unknown ssid>");
            base.Dispose();
        }

        /// <summary>
        /// Gives the mode (0 arrive, 1 leave) and the place id. A registration with no place yields
        /// "0 " or "1 ".
        /// </summary>
        private object Registered(string type) =>
            server.Value("SELECT InOutMode || ' ' || IFNULL(LocationPkId, '') FROM EmployeeInOutData WHERE EmployeePkId = 2 AND RegisterType = '" + type + "'");

        [Fact]
        public void RegistersByLocationQrCodeAndWifi()
        {
            // at the branch: the nearest of her places; then away from it
            device.Do("gps 47.9080 106.8830");
            Open("Цаг бүртгэл", 0);
            Assert.Equal("Байршил: Салбар", Text("txtLocation"));
            device.Do("tap btnArrive");
            Assert.StartsWith("Цаг бүртгэл амжилттай хадгалагдлаа! \nТаны ирсэн цаг:", device.Toast);
            // Place 2 is the branch.
            Assert.Equal("0 2", Registered("G"));
            Assert.StartsWith("Сүүлийн бүртгүүлсэн цаг: ", Text("txtLastRegister"));
            // 0.0223° north is about 2.5 km from the branch. Both outputs are joined so the
            // message may come from either step.
            Assert.Contains("Та бүртгүүлэх байршил дээрээ очоогүй байна!", device.Input("gps 47.9300 106.8830") + device.Input("tap btnLeave"));

            // a generated QR code is taken once
            device.Do("button Хаах", "back", "item gridControl 1", "scan 5001", "tap btnArrive");
            // A QR registration carries no place, and the code's log row is marked invalid once it
            // is taken.
            Assert.Equal(("0 ", "N"), (Registered("Q"), server.Value("SELECT IsValid FROM GeneratedQRCodeLog WHERE PkId = 5001")));
            device.Do("scan 5001");
            Assert.Contains("Хүчингүй QR байна!", device.Input("tap btnLeave"));

            // Wi-Fi: only on an access point of her places
            device.Do("button Хаах", "back", "item gridControl 2", "tap btnLeave");
            // The default unknown network matches none of her access points.
            Assert.Equal("Зөвшөөрөгдсөн WiFi сүлжээнд холбогдоогүй байна!", device.Toast);
            device.Do("wifi A4:2B:B0:11:22:33 SolmeVik", "tap btnLeave");
            // The Wi-Fi leave is saved with mode 1 and no place.
            Assert.Equal("1 ", Registered("W"));
            Assert.Contains("| Байршил | Ирсэн |", device.Screen());
            Assert.Contains("| WiFi | Явсан |", device.Screen());
        }

        [Fact]
        public void AttendanceTimeBalanceWithItsVerificationAndTimeControl()
        {
            // today is a work day of 8 hours, also on a weekend
            server.Server.Query("UPDATE EmployeeTimeTable SET IsWorkDay = 'Y' WHERE Date = date('now', 'localtime')");
            Open("Цаг бүртгэл", 3);
            Assert.Contains("| Хурууны хээ | Ирсэн | 08:52", device.Screen());

            // the summary row: days worked, then the sums of lateness, absence, leave, illness, worked, breach, due and overtime
            device.Do("back", "item gridControl 4");
            Assert.Contains("Σ Ажилласан хоног: 2 0:12 8:00 3:30 0:00 12:18 8:12 24:00 0:05", device.Screen());
            device.Do("tap btnVerify");
            // Verifying covers three days, and after it no unverified row is left.
            Assert.Equal("3 өдрийн цагийн мэдээ баталгаажлаа.", device.Toast);
            Assert.Equal(0L, server.Value("SELECT COUNT(*) FROM EmployeeTimeBalance WHERE IsVerified <> 'Y'"));

            device.Do("back", "item gridControl 5");
            // These are the same worked, lateness and leave figures as the summary row.
            Assert.Equal(("12:18", "0:12", "3:30", "8:00"), (Text("txtWorkedTime"), Text("txtLagTime"), Text("txtFurloughTime"), Text("txtMainTime")));
            Assert.Equal("1", Text("txtApprovedLeave"));
            device.Do("tap llApprovedLeave");
            Assert.Equal("LeaveRequestActivity", device.Activity.GetType().Name);
            Assert.Equal("Эмнэлэгт үзүүлэх", Text("sgvRequests/0/description"));
            // Only the approved leave is listed.
            Assert.Equal(1, device.Find<AdapterView>("sgvRequests").Count);
        }

        [Fact]
        public void ThePlaceIsTheNearestAndTakesTimeOnlyWithinItsRadius()
        {
            // 89 m north of the head office (radius 100 m), then 122 m
            device.Do("gps 47.9193 106.9177");
            Open("Цаг бүртгэл", 0);
            Assert.Equal("Байршил: Төв оффис", Text("txtLocation"));
            device.Do("tap btnArrive");
            // Place 1 is the head office.
            Assert.Equal("0 1", Registered("G"));
            // At 122 m the device is past the head office's 100 m radius.
            device.Do("gps 47.9196 106.9177");
            Assert.Contains("Та бүртгүүлэх байршил дээрээ очоогүй байна!", device.Input("tap btnLeave"));
            // The refused leave saved nothing: only the arrival row exists.
            Assert.Equal(1L, server.Value("SELECT COUNT(*) FROM EmployeeInOutData WHERE RegisterType = 'G'"));
        }
    }
}
