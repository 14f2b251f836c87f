/*
 * One dashboard value: the amount of a supply type for an employee in a year, tagged with a
 * dashboard type.
 */
using System;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeeSupplyDashboardModel {
        public Int64 EmployeePkId { get; set; }
        public String DashboardType { get; set; }
        public Int16 Year { get; set; }
        public Int64 SupplyTypePkId { get; set; }
        public String SupplyTypeName { get; set; }
        public Decimal Amount { get; set; }
    }
}
