/*
 * Monthly dashboard point with a day count and two integer values, keyed by year and month.
 */
using System;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class TimeBalanceDashboardModel {
        public Int32 Year { get; set; }
        public Int32 Month { get; set; }
        public Int32 DayCount { get; set; }
        public Int32 Value1 { get; set; }
        public Int32 Value2 { get; set; }

    }
}
