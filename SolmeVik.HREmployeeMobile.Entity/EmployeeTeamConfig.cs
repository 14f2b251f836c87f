/*
 * Links one employee to a team through the required TeamPkId and EmployeePkId, with an optional
 * PositionPkId. Employee and position codes and names are stored beside these keys.
 */
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class EmployeeTeamConfig : BaseAuditableEntity, IStatusable
    {
        public Int64 TeamPkId { set; get; }
        public Int64 EmployeePkId { set; get; }
        public string EmployeeId { set; get; }
        public string EmployeeName { set; get; }
        public Int64? PositionPkId { set; get; }
        public string PositionName { set; get; }
        public string PositionId { set; get; } 
        [NotMapped]
        public string Status { set; get; }
    }
}
