/*
 * Team member read model with picture bytes, department, position, contact data, and the team key
 * and name. Its computed display strings have setters that discard any assignment.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class TeamModel : BaseEntity
    {
        public Int64 EmployeePkId { set; get; }
        public Byte[] Picture { set; get; }
        public string EmployeeId { set; get; }
        public string EmployeeName { set; get; }
        public string LastName { set; get; }
        public string DepartmentName { set; get; }
        public string PositionName { set; get; }
        public string Mobile { set; get; }
        public string Email { set; get; }
        /// <summary>
        /// Joins Mobile and Email with no separator. A null part adds nothing.
        /// </summary>
        public string Contact { get { return Mobile + Email; } set { } }
        /// <summary>
        /// For example, name Bat with id E01 gives "Bat (E01 )".
        /// </summary>
        public string EmployeeInfo { get { return EmployeeName + " (" + EmployeeId + " )"; } set { } }
        public Int64 TeamPkId { set; get; }
        public string TeamName { set; get; }
        [NotMapped]
        public string ImageUrl { set; get; }
    }
}
