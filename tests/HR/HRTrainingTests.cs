using System;
using System.Linq;
using Android.StandIn;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>J20: the employee's (user, Сараа) trainings and the grades she gives a training's lines while its grading is open.</summary>
    public sealed class HRTrainingTests : HRAppTests
    {
        /// <summary>
        /// Every test here starts signed in as the employee.
        /// </summary>
        public HRTrainingTests() => StartApp("user");

        [Fact]
        public void TrainingsWithTheirCostAndAGradeOfZeroToAHundredSaved()
        {
            Open("Ажилтны үйлчилгээ", 2);
            Assert.Equal(("Excel ахисан түвшин", "Тийм", "Нийт төсөв: 400,000"),
                (Text("sgvSeminar/0/tv_listitem_documentDesc"), Text("sgvSeminar/0/tv_listitem_isHaveCertificate"), Text("txtSum")));

            device.Do("item sgvSeminar 0", "swipe sdgSeminarLine 1", "button Дэлгэрэнгүй");
            Assert.Equal("Макро", Text("txeLineName"));
            // 120 is outside 0 to 100, so it is refused before anything is saved.
            device.Do("type txeGrade 120", "tap btnSaverow");
            Assert.Equal("0-с 100-ийн хооронд үнэлгээ өгнө үү.", device.Toast);
            device.Do("type txeGrade 85", "type txeNote Жишээ цөөн", "tap btnSaverow");
            Assert.Equal("Амжилттай хадгалалаа", device.Toast);
            Assert.Contains("[1] Агуулга | Макро | Жишээ цөөн | 85", device.Screen());
            // Row 1203 is the grade row of the line just graded.
            var grade = server.Server.Query("SELECT Grade, Note FROM SeminarGradeLine WHERE PkId = 1203").Rows[0];
            Assert.Equal((85m, "Жишээ цөөн"), ((decimal)grade[0], (string)grade[1]));

            device.Do("tap txtCertificate");
            // The certificate is opened by an outside intent, and the last intent sent is checked.
            Assert.EndsWith("certificate.txt", ActivityThread.ExternalIntents.Last().Data.ToString());
        }
    }
}
