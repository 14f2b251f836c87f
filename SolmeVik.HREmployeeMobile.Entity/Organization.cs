/*
 * Organization record with registry and contact data, statement texts, a logo, and lunch and
 * food-order times. It also holds server and database names for accounting and time attendance. As
 * an IGroupTreeEntity, it is placed in a hierarchy through ParentPkId and SortedOrder.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class Organization : BaseInfoEntity, IStatusable, IGroupTreeEntity
    {
        public string ShortName { get; set; }
        public string RegistryNumber { get; set; }
        public DateTime? EstablishedDate { get; set; }
        public string DirectorName { get; set; }
        public Int64? BusinessTypePkId { get; set; }
        public Int64? DepartmentPkId { get; set; }
        public string OrganizationType { get; set; }
        public Int64? AimagPkId { get; set; }
        public Int64? SoumPkId { get; set; }
        public string Addess { get; set; }
        public string PhoneNumber { get; set; }
        public string SMSPhoneNumber { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// DepartmentCount and EmployeeCount are stored values, and nothing here recounts them.
        /// </summary>
        public int? DepartmentCount { get; set; }
        public int? EmployeeCount { get; set; }
        public string Mission { get; set; }
        public string Foresight { get; set; }
        public string Goal { get; set; }
        public string Catchword { get; set; }
        public string Wealth { get; set; }
        public Int64? ParentPkId { set; get; } 
        public string SortedOrder { set; get; }
        public string AccountingServerName { set; get; }
        public string AccountingDatabaseName { set; get; }
        public string TimeAttendanceServerName { set; get; }
        public string TimeAttendanceDatabaseName { set; get; }
        public byte[] Logo { set; get; }
        /// <summary>
        /// Lunch and food-order times are plain strings, so this class does no parsing or range
        /// check.
        /// </summary>
        public string LunchBeginTime { set; get; }
        public string LunchEndTime { set; get; }
        public string FoodOrderBeginTime { set; get; }
        public string FoodOrderEndTime { set; get; }
        /// <summary>
        /// Status is unmapped and lives only in memory.
        /// </summary>
        [NotMapped]
        public string Status { set; get; }
    }
}
