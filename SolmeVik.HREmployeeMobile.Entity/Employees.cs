/*
 * Employee read model holding picture bytes, department, position, state and contact data. It also
 * has computed display strings whose setters discard any assignment.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class Employees : BaseEntity
    {
        public string EmployeePkId { set; get; }
        public Byte[] Picture { set; get; }
        public string EmployeeId { set; get; }
        public string EmployeeName { set; get; }
        public string LastName { set; get; }
        public Int64 DepartmentPkId { set; get; }
        public string DepartmentName { set; get; }
        public string PositionName { set; get; }
        public string EmployeeState { set; get; }
        public string EmployeeStateStr { set; get; }
        public string Mobile { set; get; }
        public string Email { set; get; }
        /// <summary>
        /// Joins Mobile and Email with no separator, so 99 and a@b give "99a@b". A null part adds
        /// nothing.
        /// </summary>
        public string Contact { get { return Mobile + Email; } set { } }
        /// <summary>
        /// For example, name Bat and id E01 give "Bat (E01 )".
        /// </summary>
        public string EmployeeInfo { get { return EmployeeName + " (" + EmployeeId + " )"; } set { } }
        public string MessengerId { set; get; }
        public DateTime HireDate { set; get; } 
        /// <summary>
        /// Slashes in this format are replaced by the current culture's date separator.
        /// </summary>
        public string HireDateString { get { return HireDate.ToString("yyyy/MM/dd"); } set { } } 
        public DateTime BirthDate { set; get; } 
        [NotMapped]
        public string ImageUrl { set; get; }
    }
}
