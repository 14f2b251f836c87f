/*
 * Named holiday spanning BeginDate to EndDate. No check here keeps EndDate on or after BeginDate.
 */
using SolmeVik.FENVOTRO.Common;
using System;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class HolidayDays  
    { 
        public string HolidayName { set; get; }
        public DateTime BeginDate { set; get; }
        public DateTime EndDate { set; get; }
    }
}
