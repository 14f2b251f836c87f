-- dataset
-- @employeePkId, @isDirector: the employee's own leave requests (N), or those he decides as director (Y), with the
-- names of the employee, his position and the director.
SELECT l.*, e.ParentName || ' ' || e.Name AS EmployeeName, e.PositionName, d.ParentName || ' ' || d.Name AS DirectorEmployeeName
FROM EmployeeLeave l JOIN EmployeeView e ON e.PkId = l.EmployeePkId LEFT JOIN Employee d ON d.PkId = l.DirectorEmployeePkId
WHERE (@isDirector = 'Y' AND l.DirectorEmployeePkId = @employeePkId) OR (@isDirector <> 'Y' AND l.EmployeePkId = @employeePkId)
ORDER BY l.BeginDate DESC, l.PkId DESC;
