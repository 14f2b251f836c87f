-- model: BirthEmployee=list, HireEmployee=list
-- Body {EmployeeId (the user's employee PkId), FilterType}: the colleagues of his organization whose birthday, and whose
-- day of joining (a year ago or more), falls today (filterToday), in this week from Monday (filterWeek) or in this month
-- (filterMonth).
WITH Period (BeginDay, EndDay) AS (SELECT
  CASE @FilterType WHEN 'filterWeek' THEN date('now', 'localtime', '-6 days', 'weekday 1') WHEN 'filterMonth' THEN date('now', 'localtime', 'start of month') ELSE date('now', 'localtime') END,
  CASE @FilterType WHEN 'filterWeek' THEN date('now', 'localtime', 'weekday 0') WHEN 'filterMonth' THEN date('now', 'localtime', 'start of month', '+1 month', '-1 day') ELSE date('now', 'localtime') END)
SELECT c.PkId AS EmployeePkId, c.Name AS EmployeeName, c.ParentName AS LastName, c.PositionName, c.DepartmentName, d.BirthDate
FROM EmployeeView c JOIN EmployeeDetail d ON d.PkId = c.PkId JOIN Employee u ON u.PkId = @EmployeeId AND u.OrganizationPkId = c.OrganizationPkId, Period p
WHERE strftime('%Y', 'now', 'localtime') || strftime('-%m-%d', d.BirthDate) BETWEEN p.BeginDay AND p.EndDay ORDER BY strftime('%m-%d', d.BirthDate);
WITH Period (BeginDay, EndDay) AS (SELECT
  CASE @FilterType WHEN 'filterWeek' THEN date('now', 'localtime', '-6 days', 'weekday 1') WHEN 'filterMonth' THEN date('now', 'localtime', 'start of month') ELSE date('now', 'localtime') END,
  CASE @FilterType WHEN 'filterWeek' THEN date('now', 'localtime', 'weekday 0') WHEN 'filterMonth' THEN date('now', 'localtime', 'start of month', '+1 month', '-1 day') ELSE date('now', 'localtime') END)
SELECT c.PkId AS EmployeePkId, c.Name AS EmployeeName, c.ParentName AS LastName, c.PositionName, c.DepartmentName, c.HireDate
FROM EmployeeView c JOIN Employee u ON u.PkId = @EmployeeId AND u.OrganizationPkId = c.OrganizationPkId, Period p
WHERE strftime('%Y', 'now', 'localtime') || strftime('-%m-%d', c.HireDate) BETWEEN p.BeginDay AND p.EndDay
  AND strftime('%Y', c.HireDate) < strftime('%Y', 'now', 'localtime') ORDER BY strftime('%m-%d', c.HireDate);
