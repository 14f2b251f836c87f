/*
 * Counts of leave, vacation and other requests, each split into pending, approved and cancelled;
 * every count defaults to zero when not set.
 */
using System;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeeRequestCountModel {
        public Int32 LeavePendingCount { get; set; }
        public Int32 LeaveApprovedCount { get; set; }
        public Int32 LeaveCancelledCount { get; set; }

        public Int32 VacationPendingCount { get; set; }
        public Int32 VacationApprovedCount { get; set; }
        public Int32 VacationCancelledCount { get; set; }

        public Int32 OtherPendingCount { get; set; }
        public Int32 OtherApprovedCount { get; set; }
        public Int32 OtherCancelledCount { get; set; }


    }
}
