/*
 * One monthly payroll value, keyed by payroll year and month.
 */
using System;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class SalaryDashboardModel {
        public Int32 PayrollYear { get; set; }
        public Int32 PayrollMonth { get; set; }
        public Decimal Value { get; set; }
    }
}
