using System;
using System.IO;
using System.Linq;
using Android.Graphics.Drawables;
using Android.StandIn;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>J2: the employee's profile and personal data: profile and photo, personal info, job, contacts and QR code.</summary>
    public sealed class HRProfileTests : HRAppTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each one starts as the employee.
        /// </summary>
        public HRProfileTests() => StartApp("user");

        [Fact]
        public void ProfilePersonalDataJobContactsAndQrCode()
        {
            device.Do("menu Хэрэглэгчийн мэдээлэл");
            Assert.Equal(("Ганболд Сараа", "Хүний нөөцийн менежер", "2018/09/03", "6 жил"),
                (Text("txtEmployeeName"), Text("txtPositionName"), Text("txtHireDate"), Text("txtNdshPaidYear")));

            // the photo: one picked on the phone is saved, one taken by its camera replaces it; the main screen shows it
            var picture = Path.Combine(AppContext.BaseDirectory, "data", "pictures", "admin.png");
            // The gallery pick and the camera both return the same picture. The stored bytes must
            // equal the file either way.
            ActivityThread.NextDocument = picture;
            device.Do("tap myCardView", "tap btnChooseFromGallary");
            Assert.Equal("Зураг амжилттай хадгалагдлаа", device.Toast);
            ActivityThread.NextPhoto = picture;
            device.Do("tap myCardView", "tap btnTakePhoto");
            Assert.Equal("Зураг амжилттай солигдлоо", device.Toast);
            Assert.Equal(File.ReadAllBytes(picture), Convert.FromBase64String((string)server.Value("SELECT Picture FROM EmployeePicture WHERE EmployeePkId = 2")));
            device.Do("back");
            Assert.IsType<BitmapDrawable>(device.Find<ImageView>("imgLogo").Drawable);

            // personal info: a family name found by search, a licence number; saved to the employee's detail
            device.Do("item sgvMenu 0", "item gridControl 0");
            Assert.Equal("Хиад", Text("txeFamilyName"));
            // The search narrows the family names. The row is selected, then confirmed through its
            // swipe button.
            device.Do("tap txeFamilyName", "type search_view Бор", "item gcFamilyName 0", "swipe gcFamilyName 0", "button СОНГОХ",
                      "type txeDriverNumber DL2002", "tap btnSave");
            Assert.Equal("Амжилттай хадгалалаа", device.Toast);
            var detail = server.Server.Query("SELECT FamilyNamePkId, DriverLicenseNumber, BloodType FROM EmployeeDetail WHERE PkId = 2").Rows[0];
            // BloodType is not touched by this screen and must keep its value.
            Assert.Equal((1L, "DL2002", "O+"), ((long)detail[0], (string)detail[1], (string)detail[2]));

            device.Do("back", "item gridControl 1");
            // Whole trimmed lines are compared, so a longer text holding this one does not match.
            Assert.Contains(device.Screen().Split('\n'), l => l.Trim() == "TextView \"Үлдсэн хоног: 18\"");

            // contacts: a new e-mail
            device.Do("back", "item gridControl 2", "tap btnAdd", "item cmbCommunicationType 2", "type txtValue bat@solmevik.mn", "tap btnSave");
            Assert.Equal(3, device.Find<AdapterView>("sgvData").Count);
            // The newest e-mail row is the one just added.
            Assert.Equal("bat@solmevik.mn", server.Value("SELECT PhoneNumber FROM EmployeeCommunication WHERE EmployeePkId = 2 AND CommunicationType = 'Email' ORDER BY PkId DESC"));

            device.Do("back", "item gridControl 3");
            Assert.NotNull(device.Find<ImageView>("imgQrEmployee").Drawable);
        }
    }
}
