-- dataset
-- @employeePkId: the employee's job: names, organization, department, position and rank, hire date and vacation days
-- (possible this year, taken, left).
SELECT e.PkId, e.Id, e.Name, e.ParentName, e.RegistryNumber, e.OrganizationName, e.OrganizationName AS DivisionName, e.DepartmentName,
       p.DegreeName AS PositionRankName, p.DegreeName AS PositionLevelName, e.PositionName, e.VacationDay AS PossibleVacationDay,
       IFNULL((SELECT SUM(VacationDay) FROM EmployeeVacation WHERE EmployeePkId = e.PkId AND DirectorEmployeeStatus = 'Approved'
               AND strftime('%Y', DocumentDate) = strftime('%Y', 'now', 'localtime')), 0) AS DayOffVacation,
       e.VacationDay - IFNULL((SELECT SUM(VacationDay) FROM EmployeeVacation WHERE EmployeePkId = e.PkId AND DirectorEmployeeStatus = 'Approved'
               AND strftime('%Y', DocumentDate) = strftime('%Y', 'now', 'localtime')), 0) AS LeftDays,
       e.HireDate, replace(substr(e.HireDate, 1, 10), '-', '/') AS HireDateString
FROM EmployeeView e LEFT JOIN Position p ON p.PkId = e.PositionPkId WHERE e.PkId = @employeePkId;
