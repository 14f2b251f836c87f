/*
 * Core employee record with organization and position keys, attendance device ids, a web login
 * field and a display order. It also carries two in-memory fields used for list selection and
 * status tracking.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class Employee : BaseInfoEntity, IListViewInfo, IStatusable {
        public String ParentName { get; set; }
        public String RegistryNumber { get; set; }
        /// <summary>
        /// Every organizational and position key is nullable, so an employee can exist before being
        /// placed in any unit or position.
        /// </summary>
        public Int64? OrganizationPkId { get; set; }
        public Int64? DivisionPkId { get; set; }
        public Int64? DepartmentPkId { get; set; }
        public Int64? PositionPkId { get; set; }
        public Int64? PositionRankPkId { get; set; }
        public Int64? PositionLevelPkId { get; set; }
        public Int64? PositionDegreePkId { get; set; }
        public String EmployeeType { get; set; }
        public String EmployeeState { get; set; }
        public String EnrollNumber { get; set; }
        public String CheckInId { get; set; }
        public String CheckOutId { get; set; }
        public String WebPassword { get; set; }
        public Int32? ViewOrder { get; set; }
        /// <summary>
        /// IsClicked and Status are not mapped and start as false and null on each new instance.
        /// </summary>
        [NotMapped]
        public bool IsClicked { get; set; }
        [NotMapped]
        public string  Status { get; set; }
    }
}
