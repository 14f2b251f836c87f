using System;

namespace SolmeVik.FENVOTRO.Utils
{
    public class DateUtils
    {
        public static DateTime FirstDayOfMonth(DateTime date) => new DateTime(date.Year, date.Month, 1);

        public static DateTime FirstDayOfMonth(int year, int month) => new DateTime(year, month, 1);

        /// <summary>
        /// For example, 2024-02-15 goes to 2024-03-01, then back one day to 2024-02-29. The time of
        /// day is dropped.
        /// </summary>
        public static DateTime LastDayOfMonth(DateTime date) => FirstDayOfMonth(date).AddMonths(1).AddDays(-1);

        public static DateTime LastDayOfMonth(int year, int month) => FirstDayOfMonth(year, month).AddMonths(1).AddDays(-1);

        /// <summary>Weeks begin on Monday.</summary>
        public static DateTime FirstDayOfWeek(DateTime date) => date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));

        /// <summary>
        /// Sunday is DayOfWeek 0, so (0 + 6) % 7 = 6 days back to Monday. The last day of the week
        /// is therefore always a Sunday.
        /// </summary>
        public static DateTime LastDayOfWeek(DateTime date) => FirstDayOfWeek(date).AddDays(6);

        public static DateTime FirstDayOfYear(int year) => new DateTime(year, 1, 1);

        public static DateTime LastDayOfYear(int year) => new DateTime(year, 12, 31);

        /// <summary>
        /// Months 1..12 map to quarters 1..4; for example, 5 gives 7 / 3 = 2. The month is not
        /// range-checked.
        /// </summary>
        public static int GetQuarter(int month) => (month + 2) / 3;

        /// <summary>
        /// Quarter 3 starts in month 7. A quarter outside 1..4 makes the DateTime constructor
        /// throw.
        /// </summary>
        public static DateTime FirstDayOfQuarter(int year, int quarter) => new DateTime(year, (quarter - 1) * 3 + 1, 1);

        public static DateTime LastDayOfQuarter(int year, int quarter) => FirstDayOfQuarter(year, quarter).AddMonths(3).AddDays(-1);

        /// <summary>
        /// Milliseconds since the Unix epoch in UTC, returned in the device's local time.
        /// </summary>
        public static DateTime TimeStampToDateTime(long milliseconds) => DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime;
    }
}
