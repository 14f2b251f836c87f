/*
 * Plain carrier of vacation-day figures for a worked year. Nothing here computes LeftDays from the
 * other fields.
 */
using SolmeVik.FENVOTRO.Common;

namespace SolmeVik.HREmployeeMobile.Entity
{
    public class EmployeeVacationDayWorkedYear
    {  
        public int PossibleVacationDay { set; get; }
        public int WorkedYear { set; get; }
        public int DayOff { set; get; } = 0;
        public int LeftDays { set; get; }
    }
}
