/*
 * List row for a seminar: number, description, date range, provider and place, grade and state,
 * start time as text, employee amount and total time as decimals, and a certificate flag.
 */
using System;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class SeminarListModel
    {
        public Int64 DocumentPkId { get; set; }
        public String DocumentNumber { get; set; }
        public String DocumentDesc { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public String SeminarCompanyName { get; set; }
        public String Warehouse { get; set; }
        public String SeminarGrade { get; set; }
        public String SeminarState { get; set; }
        public String BeginTime { get; set; }
        public Decimal EmployeeAmount { get; set; }
        public Decimal TotalTime { get; set; }
        public String IsHaveCertificate { get; set; }

    }
}
