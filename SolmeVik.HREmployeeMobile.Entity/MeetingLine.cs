/*
 * One attendee row of a meeting document, linked by DocumentPkId. It holds the employee's
 * organization, department and position ids and names, plus a moderator flag.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class MeetingLine : BaseAuditableEntity, IDocumentEntity, IStatusable
    {
        public Int64 DocumentPkId { set; get; }
        public Int64 EmployeePkId { set; get; }
        public string EmployeeId { set; get; } 
        public string EmployeeName { set; get; } 
        public Int64? OrganizationPkId { set; get; }
        public string OrganizationName { set; get; }
        public Int64? DepartmentPkId { set; get; }
        public string DepartmentName { set; get; }
        public Int64? PositionPkId { set; get; }
        public string PositionName { set; get; }
        public string IsModerator { set; get; }
        [NotMapped]
        public bool IsModeratorBool
        {
            get
            {
                return this.IsModerator == EntityValue.YES;
            }
            set
            {
                // Writing converts back, so through this setter the stored string only ever
                // becomes YES or NO.
                this.IsModerator = value ? EntityValue.YES : EntityValue.NO;
            }
        }
        [NotMapped]
        public string Status { set; get; }
    }
}
