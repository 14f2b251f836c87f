/*
 * One day of an employee's time balance: begin and end times as text, whole-minute counts per
 * category, and work-day and verified flags. Each minute count has a matching hour string computed
 * on read, and IsVerifiedStr turns the verified flag into a label. None of these computed values
 * are stored.
 */
using SolmeVik.FENVOTRO.Common;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolmeVik.HREmployeeMobile.Entity {
    public class EmployeeTimeBalanceLineModel {
        public DateTime Date { get; set; }
        public String DateName { get; set; }
        public String BeginTimeStr { get; set; }
        public String EndTimeStr { get; set; }
        public Int32 LagMinute { get; set; }
        public Int32 AbsentMinute { get; set; }
        public Int32 FurloughMinute { get; set; }
        public Int32 WorkedMinute { get; set; }
        public Int32 WorkOverMinute { get; set; }
        public Int32 BreachMinute { get; set; }
        public Int32 OutWorkMinute { get; set; }
        public Int32 OtherMinute { get; set; }

        public Int32 IllMinute { get; set; }
        public Int32 MainWorkMinute { get; set; }

        public String IsWorkDay { get; set; }
        public String IsVerified { get; set; }

        /// <summary>
        /// Only a value equal to EntityValue.YES gives the first label; null or any other value
        /// gives the second.
        /// </summary>
        [NotMapped]
        public String IsVerifiedStr
        {
            get
            {
                if (IsVerified == EntityValue.YES)
                    return "Тийм";
                else
                    return "Үгүй";
            }
        }
        /// <summary>
        /// Each hour string splits the minutes by integer division and remainder, padding the
        /// remainder to two digits: 135 gives "2:15", 5 gives "0:05", 600 gives "10:00", and -75
        /// gives "-1:-15".
        /// </summary>
        [NotMapped]
        public String LagHour          { get { return string.Format("{0}:{1:00}", LagMinute / 60, LagMinute % 60); } }
        [NotMapped]
        public String AbsentHour       { get { return string.Format("{0}:{1:00}", AbsentMinute / 60, AbsentMinute % 60); } }
        [NotMapped]
        public String FurloughHour     { get { return string.Format("{0}:{1:00}", FurloughMinute / 60, FurloughMinute % 60); } }
        [NotMapped]
        public String WorkedHour       { get { return string.Format("{0}:{1:00}", WorkedMinute / 60, WorkedMinute % 60); } }
        [NotMapped]
        public String WorkOverHour     { get { return string.Format("{0}:{1:00}", WorkOverMinute / 60, WorkOverMinute % 60); } }
        [NotMapped]
        public String BreachHour       { get { return string.Format("{0}:{1:00}", BreachMinute / 60 , BreachMinute % 60); } }
        [NotMapped]
        public String IllHour          { get { return string.Format("{0}:{1:00}", IllMinute / 60, IllMinute % 60); } }
        [NotMapped]
        public String MainWorkHour     { get { return string.Format("{0}:{1:00}", MainWorkMinute / 60, MainWorkMinute % 60); } }
        [NotMapped]
        public String OutWorkHour      { get { return string.Format("{0}:{1:00}", OutWorkMinute / 60, OutWorkMinute % 60); } }
        [NotMapped]
        public String OtherHour        { get { return string.Format("{0}:{1:00}", OtherMinute / 60, OtherMinute % 60); } }

    }
}
