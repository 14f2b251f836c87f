/*
 * One attendance entry: date, day name, device type, in-or-out type and the time as text.
 */
using System;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeeTimeAttendanceModel {
        public DateTime Date { get; set; }
        public String DateName { get; set; }
        public String DeviceType { get; set; }
        public String InOutType { get; set; }
        public String Time { get; set; }
    }
}
