/*
 * Profile summary for one employee: names, organization, department, position, hire date,
 * insurance years, vacation days and picture, with the picture held both as a key and as raw
 * bytes.
 */
using System;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeeInfoModel {
        public String EmployeeName { get; set; }
        public String ParentName { get; set; }
        public String OrganizationName { get; set; }
        public String DepartmentName { get; set; }
        public String PositionName { get; set; }
        public DateTime? HireDate { get; set; }

        public Int16? NdshPaidYear { get; set; }
        public Int16? VacationDay { get; set; }

        public Int64? EmployeePicturePkId { get; set; }
        public Byte[] Picture { get; set; }

    }
}
