using System;
using System.Linq;
using Android.Widget;
using AndroidHost;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J13: tasks. The director (admin, Бат) gave the employee (user, Сараа) two tasks (one pending, one completed) and her
    /// team one; he gives her a new one with a voice note, she reports her performance on hers and on her team's.
    /// </summary>
    public sealed class HRTaskTests : HRAppTests
    {
        /// <summary>
        /// Takes the newest row for the user and title, so earlier notifications with the same
        /// title do not matter.
        /// </summary>
        private object Notified(long user, string title) =>
            server.Value($"SELECT ActivityLink FROM UserNotificationLog WHERE UserPkId = {user} AND Title = '{title}' ORDER BY PkId DESC");

        [Fact]
        public void TheDirectorGivesATaskWithAVoiceNoteAndTheEmployeeReportsOnHersAndHerTeams()
        {
            StartApp("admin");
            Open("Ажил үүрэг", 4);
            // One of two tasks completed gives 50%.
            Assert.Equal(("Ганболд Сараа", "1/2", "50%"), (Text("sgvTask/0/txt_first_name"), Text("sgvTask/0/txt_task_counts"), Text("sgvTask/0/txt_task_percent")));
            device.Do("item sfTabView 1");
            // The team's percentage is not its completed share: 0 of 1 completed still shows 40%.
            Assert.Equal(("Мобайл хөгжүүлэлтийн баг", "0/1", "40%"), (Text("sgvTeamTask/0/tvTeamName"), Text("sgvTeamTask/0/tvCompleted"), Text("sgvTeamTask/0/tvCompletedPercent")));

            // her tasks, then a new one: its voice note recorded (the recorder's clock keeps the screen busy while it runs)
            device.Do("item sfTabView 0", "item sgvTask 0", "tap btnAdd", "type txtDescription Сургалтын тайлан гаргах");
            // The short timeout keeps each record tap from waiting the full time for a screen the
            // running clock keeps busy.
            device.TimeoutMillis = 300;
            // The first tap starts recording and the second stops it.
            device.Do("tap voiceRecorder/0/btnRecord", "tap voiceRecorder/0/btnRecord");
            // The usual wait is restored for the steps after the recording.
            device.TimeoutMillis = 15000;
            // Rate item 2 is stored as task level 3.
            device.Do("item cmbTaskRate 2", "tap btnSave");
            Assert.Equal("EmployeeTaskListActivity", device.Activity.GetType().Name);
            var task = server.Server.Query("SELECT EmployeePkId, DirectorEmployeePkId, TaskLevel, TaskStatus, length(TaskVoice) FROM DirectorTask WHERE TaskDescription = 'Сургалтын тайлан гаргах'").Rows[0];
            Assert.Equal((2L, 1L, 3L, "Pending"), ((long)task[0], (long)task[1], (long)task[2], (string)task[3]));
            // The recorded voice note was saved with a non-zero length.
            Assert.True((long)task[4] > 0);
            Assert.Equal("SolmeVik.HREmployeeMobile;Activities.EmployeeTaskListActivity", Notified(2, "Миний үүрэг даалгавар"));

            // she is working on the pending one (80 %), and her team on its task (70 %)
            StartApp("user");
            Open("Ажил үүрэг", 0);
            // Two tasks are pending now: the seeded one and the one just given.
            Assert.Equal(("2", "1"), (Text("txtPending"), Text("txtCompleted")));
            // The row is found by its description, since the order of the two pending tasks is not
            // fixed.
            var row = Enumerable.Range(0, 2).First(i => Text("sgvTask/" + i + "/tvTaskDescription") == "Хүний нөөцийн улирлын тайлан бэлтгэх");
            device.Do("press sgvTask/" + row, "item cmbStatus 1", "type txtPerformance 80", "type txtDesc Эхний хувилбар бэлэн", "tap btnSave");
            // Row 800 is the seeded pending task. Status item 1 is stored as Preparing.
            Assert.Equal(("Preparing", 80L), ((string)server.Value("SELECT TaskStatus FROM DirectorTask WHERE PkId = 800"), (long)server.Value("SELECT TaskPerformance FROM DirectorTask WHERE PkId = 800")));
            // Her report notifies the director, who is user 1.
            Assert.Equal("SolmeVik.HREmployeeMobile;Activities.DirectorTaskListActivity", Notified(1, "Ажилчдын үүрэг даалгавар"));

            device.Do("back", "item gridControl 1", "tap llAll");
            Assert.Equal("Баг: Мобайл хөгжүүлэлтийн баг", Text("sgvTask/0/tvTeamName"));
            device.Do("press sgvTask/0", "type txtPerformance 70", "tap btnSave");
            // Row 802 is the team's task.
            Assert.Equal(70L, server.Value("SELECT TaskPerformance FROM DirectorTask WHERE PkId = 802"));
            // Only one team task is rated, so the average equals its 70.
            Assert.Equal("Дундаж гүйцэтгэл: 70%", Text("txtAverageValue"));
        }
    }
}
