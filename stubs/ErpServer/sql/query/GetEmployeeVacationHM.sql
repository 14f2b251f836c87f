-- dataset
-- @employeePkId, @isDirector: the employee's own vacation requests (N), or those he decides as director (Y), with the
-- first and last days of their parts and the names of the employee and his position.
SELECT v.*, e.ParentName || ' ' || e.Name AS EmployeeName, e.PositionName, MIN(l.BeginDate) AS MinDate, MAX(l.EndDate) AS MaxDate
FROM EmployeeVacation v JOIN EmployeeView e ON e.PkId = v.EmployeePkId LEFT JOIN EmployeeVacationLine l ON l.DocumentPkId = v.DocumentPkId
WHERE (@isDirector = 'Y' AND v.DirectorEmployeePkId = @employeePkId) OR (@isDirector <> 'Y' AND v.EmployeePkId = @employeePkId)
GROUP BY v.PkId ORDER BY MIN(l.BeginDate) DESC, v.PkId DESC;
