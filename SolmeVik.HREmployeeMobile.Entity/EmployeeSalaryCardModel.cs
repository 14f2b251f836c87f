/*
 * Salary card row for one employee with department and employee ids, followed by three slots, A, B
 * and C, that share one shape.
 */
using System;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeeSalaryCardModel {
        public Int64 EmployeePkId { get; set; }
        public String DepartmentId { get; set; }
        public String DepartmentName { get; set; }
        public String EmployeeId { get; set; }
        public String EmployeeName { get; set; }

        /// <summary>
        /// Each slot holds a property name, a nullable group number, a field name and a nullable
        /// value, so any slot can be left empty.
        /// </summary>
        public String AProperty { get; set; }
        public Int16? APropertyGroup { get; set; }
        public String AFieldName { get; set; }
        public Decimal? AValue { get; set; }

        public String BProperty { get; set; }
        public Int16? BPropertyGroup { get; set; }
        public String BFieldName { get; set; }
        public Decimal? BValue { get; set; }

        public String CProperty { get; set; }
        public Int16? CPropertyGroup { get; set; }
        public String CFieldName { get; set; }
        public Decimal? CValue { get; set; }
    }
}
