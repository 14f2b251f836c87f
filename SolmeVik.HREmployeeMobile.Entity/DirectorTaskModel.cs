/*
 * Summary row of task counts for an employee or a team in a department, with picture data, member
 * count and a completion percentage.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class DirectorTaskModel
    {
        public Int64 DepartmentPkId { get; set; }
        public Int64? EmployeePkId { get; set; }
        public string EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public Int64? TeamPkId { get; set; }
        public string TeamId { get; set; }
        public string TeamName { get; set; }
        public string PositionName { get; set; }
        public int TaskAllCount { get; set; }
        public int TaskCompletedCount { get; set; }
        /// <summary>
        /// Stored as given rather than derived from the two counts, so changing a count leaves it
        /// unchanged.
        /// </summary>
        public int TaskPercent { get; set; }
        public Byte[] EmployeePicture { get; set; }
        public string ImageUrl { get; set; }
        public Int32 MemberCount { get; set; }
        /// <summary>
        /// Not mapped, so a caller must set it.
        /// </summary>
        [NotMapped]
        public Int16 Year { get; set; }
    }
}
