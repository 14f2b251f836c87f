-- dataset
-- @employeePkId, @isDirector: the employee's own other requests (N), or those he decides as director (Y), with the
-- names of the employee, his position and the director.
SELECT r.*, e.ParentName || ' ' || e.Name AS EmployeeName, e.PositionName, d.ParentName || ' ' || d.Name AS DirectorEmployeeName
FROM EmployeeOtherRequest r JOIN EmployeeView e ON e.PkId = r.EmployeePkId LEFT JOIN Employee d ON d.PkId = r.DirectorEmployeePkId
WHERE (@isDirector = 'Y' AND r.DirectorEmployeePkId = @employeePkId) OR (@isDirector <> 'Y' AND r.EmployeePkId = @employeePkId)
ORDER BY r.Date DESC, r.PkId DESC;
