/*
 * Scheduled day for an employee, with work and lunch begin and end as full date-times and holiday
 * and work-day flags kept as strings.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class EmployeeTimeTableListModel
    {
        public DateTime Date { get; set; }
        public String IsHoliday { get; set; }
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public DateTime BeginLunchDateTime { get; set; }
        public DateTime EndLunchDateTime { get; set; }
        public String IsWorkDay { get; set; }
    }
}
