using System;
using AndroidHost;
using Android.Widget;
using Xunit;

namespace SolmeVik.Tests.HR
{
    /// <summary>
    /// J14 and J15: work plans and daily reports. The employee (user, Сараа) has this month's plan of three lines (new, in
    /// progress 50 %, finished 100 % checked at 90 %), her team's, and this year's; two daily reports of the month.
    /// </summary>
    public sealed class HRWorkTests : HRAppTests
    {
        [Fact]
        public void WorkPlansTheirLinesStatusAndTheDefaultPlanTypeKeptOnThePhone()
        {
            // the director checks the finished line
            StartApp("admin");
            Open("Ажил үүрэг", 5);
            // One of three lines is finished.
            Assert.Equal(("Ганболд Сараа", "1/3", "48%"), (Text("sgvTask/0/tvEmpFullName"), Text("sgvTask/0/tvCompleted"), Text("sgvTask/0/tvCompletedPercent")));
            device.Do("item sgvTask 0", "tap llCompleted", "press sgvTask/0", "type txtPerformance 80", "tap btnOk");
            Assert.Equal(80m, Convert.ToDecimal(server.Value("SELECT CompletionEmployeePercent FROM EmployeeWorkPlanLine WHERE PkId = 9003")));

            // she starts the new one at 30 %
            StartApp("user");
            Open("Ажил үүрэг", 2);
            Assert.Equal(("Ганболд Сараа", "1/3", "47%"), (Text("sgvTask/0/employeeNameTeamNameText"), Text("sgvTask/0/workPlanCountText"), Text("sgvTask/0/planPercentText")));
            device.Do("item sfTabView 1");
            Assert.Equal("Сонгон шалгаруулалтын баг", Text("sgvTeamTask/0/employeeNameTeamNameText"));
            device.Do("item sfTabView 0", "item sgvTask 0");
            // Before the change, each status holds one line.
            Assert.Equal(("1", "1", "1"), (Text("txtNew"), Text("txtPreparing"), Text("txtCompleted")));
            device.Do("press sgvTask/0", "item cmbStatus 1", "type txtPerformance 30", "tap btnOk");
            // Starting the new line moves it from new to in progress.
            Assert.Equal(("0", "2"), (Text("txtNew"), Text("txtPreparing")));
            var line = server.Server.Query("SELECT EmployeeWorkStatus, PersonalPercent, PersonalPoint FROM EmployeeWorkPlanLine WHERE PkId = 9001").Rows[0];
            Assert.Equal(("P", 30m, 12m), ((string)line[0], Convert.ToDecimal(line[1]), Convert.ToDecimal(line[2])));
            // The full list shows the line with its new status.
            device.Do("tap llAll", "item sgvTask 0");
            Assert.Equal(("Сонгон шалгаруулалт зохион байгуулах", "Хийгдэж байгаа"), (Text("txtWorkName"), Text("txtStatus")));

            // the year's plans, kept as the plan type when the screen opens again
            device.Do("back", "back", "menu Төлөвлөгөөний төрөл", "check rbYear", "tap btnClose", "back", "item gridControl 2");
            Assert.Equal(("Year", "0/1"), (Text("sgvTask/0/workPlanTypeText"), Text("sgvTask/0/workPlanCountText")));
            // The plan type is set back to month, since the choice outlives this screen.
            device.Do("menu Төлөвлөгөөний төрөл", "check rbMonth", "tap btnClose");
            Assert.Equal("Month", Text("sgvTask/0/workPlanTypeText"));
        }

        [Fact]
        public void AllThePlansLinesStayShownWhenOneOfThemIsGivenItsPerformance()
        {
            StartApp("user");
            Open("Ажил үүрэг", 2);
            device.Do("item sgvTask 0", "tap llAll");
            // The row is found by its name, since the list order is not assumed.
            var row = Array.IndexOf(Rows("sgvTask", "workPlanLineContainerNameText"), "Сонгон шалгаруулалт зохион байгуулах");
            device.Do("press sgvTask/" + row, "type txtPerformance 30", "tap btnOk");
            Assert.Equal(30m, Convert.ToDecimal(server.Value("SELECT PersonalPercent FROM EmployeeWorkPlanLine WHERE PkId = 9001")));
            // All three lines stay in the list after the save.
            Assert.Equal(3, device.Find<AdapterView>("sgvTask").Count);
        }

        [Fact]
        public void DailyReportsWrittenByTheEmployeeAndCountedForHerDirector()
        {
            StartApp("user");
            Open("Ажил үүрэг", 3);
            device.Do("tap btnAdd", "type txtDescription Ярилцлагын тэмдэглэл бичив", "tap btnSave");
            Assert.Equal("Амжилттай хадгаллаа", device.Toast);
            // Her report is dated today in local time, which is why the query compares dates only.
            Assert.Equal(2L, server.Value("SELECT EmployeePkId FROM EmployeeDailyReport WHERE Description = 'Ярилцлагын тэмдэглэл бичив' AND date(DocumentDate) = date('now', 'localtime')"));
            // a past report opens to be read only
            device.Do("item sgvData 0");
            Assert.Equal("Ажил горилогчидтой ярилцлага хийв", Text("txtDescription"));
            Assert.False(device.Find<TextView>("txtDescription").Enabled);

            StartApp("admin");
            Open("Ажил үүрэг", 6);
            // The count includes the report she wrote today.
            Assert.Equal(("Ганболд Сараа", "Нийт: 3"), (Text("sgvData/1/txtEmployeeName"), Text("sgvData/1/txtReportCount")));
            device.Do("item sgvData 1");
            Assert.Equal("Сараа", device.Activity.Title);
            // A director reads her reports but cannot add one for her.
            Assert.DoesNotContain("#btnAdd", device.Screen());
        }
    }
}
