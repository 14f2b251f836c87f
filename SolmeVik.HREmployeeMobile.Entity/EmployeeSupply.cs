/*
 * Supply record for one employee, linked by EmployeePkId, with an optional type, description and
 * date.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class EmployeeSupply : BaseAuditableEntity
    {
        public Int64 EmployeePkId { set; get; }
        public Int64? SupplyTypePkId { set; get; }
        public string SupplyTypeName { set; get; }
        public string Description { set; get; }
        public DateTime? SupplyDate { set; get; }
        public string SupplyType { set; get; }
        /// <summary>
        /// Amount is a non-nullable decimal, so an unset value reads as 0 rather than null.
        /// </summary>
        public decimal Amount { set; get; }
        [NotMapped]
        public string Status { set; get; }
    }
}
