/*
 * Flat row for a meeting list with document number, description and date, and begin and end times
 * as strings. It also holds EmployeeCount, status with its text, the moderator flag and audit
 * fields.
 */
using System;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class MeetingListModel
    {
        public Int64 DocumentPkId { set; get; }
        public string DocumentNumber { set; get; }
        public string DocumentDesc { set; get; }
        public DateTime DocumentDate { get; set; }
        public string BeginTime { set; get; }
        public string EndTime { set; get; }
        public int EmployeeCount { set; get; }
        public string MeetingStatus { set; get; }
        /// <summary>
        /// MeetingStatusStr is a separate field, and nothing here derives it from MeetingStatus.
        /// </summary>
        public string MeetingStatusStr { set; get; }
        public string IsModerator { set; get; }
        public DateTime? CreatedDate { set; get; }
        public string CreatedBy { set; get; }
        public DateTime? ModifiedDate { set; get; }
        public string ModifiedBy { set; get; }
    }
}
