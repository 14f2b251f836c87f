/*
 * Row pairing an employee and a department with a report count and picture bytes, for a director's
 * daily report view.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class DirectorDailyReportModel {
        public Int64 DepartmentPkId { get; set; }
        public String DepartmentId { get; set; }
        public String DepartmentName { get; set; }

        public Int64 EmployeePkId { get; set; }
        public String EmployeeId { get; set; }
        public String EmployeeName { get; set; }
        public String PositionName { get; set; }

        public Int32 ReportCount { get; set; }

        public byte[] EmployeePicture { get; set; }
        /// <summary>
        /// The date range and image link are kept out of the database mapping, so callers must fill
        /// them after the row is loaded.
        /// </summary>
        [NotMapped]
        public DateTime BeginDate { get; set; }
        [NotMapped]
        public DateTime EndDate { get; set; }
        [NotMapped]
        public String ImageUrl { get; set; }

    }
}
