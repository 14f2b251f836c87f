/*
 * Per-employee summary of receivable and payable amounts, with organization, department and
 * position context and a menu id.
 */
using System;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeePayRecGeneralModel {
        public Int64? OrganizationPkId { get; set; }
        public String OrganizationName { get; set; }
        public Int64? DepartmentPkId { get; set; }
        public String DepartmentName { get; set; }
        public Int64? PositionPkId { get; set; }
        public String PositionName { get; set; }
        public Int64 EmployeePkId { get; set; }
        public String EmployeeName { get; set; }
        /// <summary>
        /// Both amounts are nullable, so a missing amount stays null instead of zero.
        /// </summary>
        public Decimal? ReceiveAmount { get; set; }
        public Decimal? PayAmount { get; set; }

        public String MenuId { get; set; }

    }
}
