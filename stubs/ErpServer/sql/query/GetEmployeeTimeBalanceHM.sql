-- dataset
-- @beginDate, @endDate, @employeePkId: today's first in and last out and the day's work minutes (the time table's, less
-- lunch); the time balance of each day of the period; the employee's leave, vacation and other-time requests of the
-- period by state (approved by both the director and HR, cancelled by either, else pending), as the request lists count them.
SELECT (SELECT substr(MIN(RegisterDate), 12, 5) FROM EmployeeInOutData WHERE EmployeePkId = @employeePkId AND InOutMode = 0 AND date(RegisterDate) = date('now', 'localtime')) AS InTime,
       (SELECT substr(MAX(RegisterDate), 12, 5) FROM EmployeeInOutData WHERE EmployeePkId = @employeePkId AND InOutMode = 1 AND date(RegisterDate) = date('now', 'localtime')) AS OutTime,
       IFNULL((SELECT (strftime('%s', EndTime) - strftime('%s', BeginTime) - strftime('%s', EndLunchTime) + strftime('%s', BeginLunchTime)) / 60
               FROM EmployeeTimeTable WHERE EmployeePkId = @employeePkId AND Date = date('now', 'localtime') AND IsWorkDay = 'Y'), 0) AS TotalWorkMinute;
SELECT b.Date, CASE strftime('%w', b.Date) WHEN '0' THEN 'Ням' WHEN '1' THEN 'Даваа' WHEN '2' THEN 'Мягмар' WHEN '3' THEN 'Лхагва'
         WHEN '4' THEN 'Пүрэв' WHEN '5' THEN 'Баасан' ELSE 'Бямба' END AS DateName,
       b.BeginTimeStr, b.EndTimeStr, b.LagMinute, b.AbsentMinute, b.FurloughMinute, b.IllMinute, b.WorkedMinute, b.WorkOverMinute, b.BreachMinute,
       b.OutWorkMinute, b.OtherMinute, b.MainWorkMinute, b.IsWorkDay, b.IsVerified
FROM EmployeeTimeBalance b
WHERE b.EmployeePkId = @employeePkId AND date(b.Date) BETWEEN substr(@beginDate, 1, 10) AND substr(@endDate, 1, 10)
ORDER BY b.Date;
WITH r (Kind, DirectorEmployeeStatus, HREmployeeStatus) AS (
  SELECT 'Leave', DirectorEmployeeStatus, HREmployeeStatus FROM EmployeeLeave
  WHERE EmployeePkId = @employeePkId AND (date(BeginDate) BETWEEN substr(@beginDate, 1, 10) AND substr(@endDate, 1, 10) OR date(EndDate) BETWEEN substr(@beginDate, 1, 10) AND substr(@endDate, 1, 10))
  UNION ALL
  SELECT 'Other', DirectorEmployeeStatus, HREmployeeStatus FROM EmployeeRequest
  WHERE EmployeePkId = @employeePkId AND (date(BeginDate) BETWEEN substr(@beginDate, 1, 10) AND substr(@endDate, 1, 10) OR date(EndDate) BETWEEN substr(@beginDate, 1, 10) AND substr(@endDate, 1, 10))
  UNION ALL
  SELECT 'Vacation', v.DirectorEmployeeStatus, v.HREmployeeStatus FROM EmployeeVacation v
  WHERE v.EmployeePkId = @employeePkId AND EXISTS (SELECT 1 FROM EmployeeVacationLine l WHERE l.EmployeeVacationPkId = v.PkId
    AND (date(l.BeginDate) BETWEEN substr(@beginDate, 1, 10) AND substr(@endDate, 1, 10) OR date(l.EndDate) BETWEEN substr(@beginDate, 1, 10) AND substr(@endDate, 1, 10)))),
s AS (SELECT Kind, CASE WHEN DirectorEmployeeStatus = 'Approved' AND HREmployeeStatus = 'Approved' THEN 'Approved'
                        WHEN DirectorEmployeeStatus = 'Cancelled' OR HREmployeeStatus = 'Cancelled' THEN 'Cancelled' ELSE 'Pending' END AS State FROM r)
SELECT COUNT(CASE WHEN Kind = 'Leave' AND State = 'Pending' THEN 1 END) AS LeavePendingCount, COUNT(CASE WHEN Kind = 'Leave' AND State = 'Approved' THEN 1 END) AS LeaveApprovedCount,
       COUNT(CASE WHEN Kind = 'Leave' AND State = 'Cancelled' THEN 1 END) AS LeaveCancelledCount, COUNT(CASE WHEN Kind = 'Vacation' AND State = 'Pending' THEN 1 END) AS VacationPendingCount,
       COUNT(CASE WHEN Kind = 'Vacation' AND State = 'Approved' THEN 1 END) AS VacationApprovedCount, COUNT(CASE WHEN Kind = 'Vacation' AND State = 'Cancelled' THEN 1 END) AS VacationCancelledCount,
       COUNT(CASE WHEN Kind = 'Other' AND State = 'Pending' THEN 1 END) AS OtherPendingCount, COUNT(CASE WHEN Kind = 'Other' AND State = 'Approved' THEN 1 END) AS OtherApprovedCount,
       COUNT(CASE WHEN Kind = 'Other' AND State = 'Cancelled' THEN 1 END) AS OtherCancelledCount
FROM s;
