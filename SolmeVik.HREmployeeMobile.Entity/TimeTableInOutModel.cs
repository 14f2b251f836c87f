/*
 * Check-in and check-out times as text, with the total worked minutes as an integer.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class TimeTableInOutModel {
        public String InTime { get; set; }
        public String OutTime { get; set; }
        public Int32 TotalWorkMinute { get; set; }
    }
}
