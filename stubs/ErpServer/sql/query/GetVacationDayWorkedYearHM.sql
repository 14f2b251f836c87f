-- dataset
-- @employeePkId: the employee's vacation days this year: possible, taken (approved), left, and his years of work.
SELECT e.VacationDay AS PossibleVacationDay, CAST(strftime('%Y', 'now', 'localtime') AS INTEGER) - CAST(strftime('%Y', e.HireDate) AS INTEGER) AS WorkedYear,
       IFNULL(SUM(v.VacationDay), 0) AS DayOff, e.VacationDay - IFNULL(SUM(v.VacationDay), 0) AS LeftDays
FROM Employee e LEFT JOIN EmployeeVacation v ON v.EmployeePkId = e.PkId AND v.DirectorEmployeeStatus = 'Approved'
  AND strftime('%Y', v.DocumentDate) = strftime('%Y', 'now', 'localtime')
WHERE e.PkId = @employeePkId GROUP BY e.PkId;
