using System;
using System.IO;
using System.Linq;
using Android.StandIn;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J16: meetings (Ажилтны үйлчилгээ's first screen): the director (admin, Бат) calls one that he leads, with a participant
    /// and a file picked on the phone; the participant (user, Сараа) only sees it, beside HR's meeting of the data; its
    /// leader changes and deletes it.
    /// </summary>
    public sealed class HRMeetingTests : HRAppTests
    {
        /// <summary>
        /// Starts a fresh app as the given user on Ажилтны үйлчилгээ's first screen.
        /// </summary>
        private void Start(string user)
        {
            StartApp(user);
            Open("Ажилтны үйлчилгээ", 0);
        }

        [Fact]
        public void TheDirectorCallsAMeetingWithAFileItsParticipantOnlySeesIt()
        {
            Start("admin");
            Assert.Equal(("Долоо хоногийн төлөвлөгөө", "2", "Хүлээгдэж буй"),
                (Text("sgvData/0/meetingDocumentDescText"), Text("sgvData/0/meetingDocumentEmployeeCountText"), Text("sgvData/0/meetingStatusTypeText")));

            // A unique temp name, so the name checked later can only come from this run.
            var minutes = Path.Combine(Path.GetTempPath(), "budget-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(minutes, "Төсвийн төсөл");
            // This file answers the next document pick, the one btnUpload makes. It must be set
            // before the chain runs.
            ActivityThread.NextDocument = minutes;
            // Times are kept with tvSave. Бат and Сараа are picked, and only row 0, Бат, is marked
            // moderator.
            device.Do("tap btnAdd", "type txtDescription Төсвийн хурал", "tap tpBeginTime", "type sfTime 15:00", "tap tvSave",
                      "tap tpEndTime", "type sfTime 16:30", "tap tvSave", "tap cdeEmployee/1/0", "item gridControl 0", "item gridControl 1", "menu Сонгох", "check gridControl/0/IsModeratorBool", "tap btnUpload");
            Assert.Equal(Path.GetFileName(minutes), Text("txtFileName"));
            Assert.Contains("[0] True | Бат | Бат | Солмевик ХХК | Удирдлага", device.Screen());
            Assert.Contains("[1] False | Сараа | Сараа | Солмевик ХХК | Хүний нөөцийн хэлтэс", device.Screen());
            // the picked file is previewed by the phone's viewer
            device.Do("tap btnDownload");
            // The download hands the copied file to an outside viewer through an intent whose data
            // ends in its name.
            Assert.EndsWith(Path.GetFileName(minutes), ActivityThread.ExternalIntents.Last().Data.ToString());
            Assert.Equal("Төсвийн төсөл", File.ReadAllText(Path.Combine(device.Activity.GetExternalFilesDir(null).AbsolutePath, Path.GetFileName(minutes))));
            device.Do("type txtNote Төсвийн төслийг хэлэлцэнэ", "tap btnSave");
            Assert.Equal("Амжилттай хадгаллаа", device.Toast);

            // The single file joins to each participant row. Ordered by EmployeePkId, row 0 is Бат
            // (1) and row 1 is Сараа (2).
            var meeting = server.Server.Query("SELECT m.BeginTime, m.EndTime, m.MeetingStatus, l.EmployeePkId, l.IsModerator, f.FileName, f.FileData FROM Meeting m " +
                "JOIN MeetingLine l ON l.DocumentPkId = m.DocumentPkId JOIN DocumentAttachFile f ON f.DocumentPkId = m.DocumentPkId WHERE m.DocumentDesc = 'Төсвийн хурал' ORDER BY l.EmployeePkId").Rows;
            Assert.Equal(2, meeting.Count);
            // IsModerator is stored as "Y" or "N".
            Assert.Equal(("15:00", "16:30", "Waiting", 2L, "N"), ((string)meeting[1][0], (string)meeting[1][1], (string)meeting[1][2], (long)meeting[1][3], (string)meeting[1][4]));
            Assert.Equal((1L, "Y"), ((long)meeting[0][3], (string)meeting[0][4]));
            // FileData holds the file's UTF-8 bytes as base64.
            Assert.Equal("Төсвийн төсөл", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)meeting[0][6])));

            // the participant sees both meetings, led by others: nothing to change, the file's name shown
            Start("user");
            Assert.Equal(new[] { "Долоо хоногийн төлөвлөгөө", "Төсвийн хурал" },
                Enumerable.Range(0, device.Find<AdapterView>("sgvData").Count).Select(i => Text("sgvData/" + i + "/meetingDocumentDescText")).OrderBy(d => d, StringComparer.Ordinal));
            // The row is found by its description, not by a fixed index.
            var row = Enumerable.Range(0, 2).First(i => Text("sgvData/" + i + "/meetingDocumentDescText") == "Төсвийн хурал");
            device.Do("item sgvData " + row);
            var screen = device.Screen();
            // Because she does not lead it, the fields are disabled and no save button is shown.
            Assert.Contains("SmartEditText #txtDescription \"Төсвийн хурал\" disabled", screen);
            Assert.Contains("SmartTimePicker #tpBeginTime \"15:00\"", screen);
            Assert.Equal("Төсвийн төслийг хэлэлцэнэ", Text("txtNote"));
            Assert.Equal(Path.GetFileName(minutes), Text("txtFileName"));
            Assert.DoesNotContain("btnSave", screen);

            // its leader, who called it, changes it and then deletes it
            Start("admin");
            // The row is looked up again because the director's list is its own.
            row = Enumerable.Range(0, 2).First(i => Text("sgvData/" + i + "/meetingDocumentDescText") == "Төсвийн хурал");
            device.Do("item sgvData " + row, "type txtDescription Төсвийн зөвлөгөөн", "tap btnSave");
            Assert.Equal(1L, server.Value("SELECT COUNT(*) FROM Meeting WHERE DocumentDesc = 'Төсвийн зөвлөгөөн'"));
            device.Do("item sgvData " + row, "tap btnDelete", "button Тийм");
            // LIKE 'Төсвийн%' covers both the first and the changed name.
            Assert.Equal(0L, server.Value("SELECT COUNT(*) FROM Meeting WHERE DocumentDesc LIKE 'Төсвийн%'"));
        }

        [Fact]
        public void ATimeChosenAndCancelledKeepsTheMeetingsTime()
        {
            Start("admin");
            // Begin is cancelled and end is left with back. Neither time may take.
            device.Do("tap btnAdd", "tap tpBeginTime", "type sfTime 15:00", "tap tvCancel", "tap tpEndTime", "type sfTime 16:30", "back");
            Assert.Equal(("00:00", "00:00"), (Text("tpBeginTime"), Text("tpEndTime")));
        }
    }
}
