-- dataset
-- @employeePkId, @isDirector: the employee's own other-time requests (N), or those he decides as director (Y), with the
-- names of the employee, his position, the director and the reason.
SELECT r.*, e.ParentName || ' ' || e.Name AS EmployeeName, e.PositionName, d.ParentName || ' ' || d.Name AS DirectorEmployeeName,
       c.Name AS ReasonTypeName
FROM EmployeeRequest r JOIN EmployeeView e ON e.PkId = r.EmployeePkId LEFT JOIN Employee d ON d.PkId = r.DirectorEmployeePkId
LEFT JOIN Constant c ON c.Type = 'Reason' AND c.Value = CAST(r.ReasonPkId AS TEXT)
WHERE (@isDirector = 'Y' AND r.DirectorEmployeePkId = @employeePkId) OR (@isDirector <> 'Y' AND r.EmployeePkId = @employeePkId)
ORDER BY r.BeginDate DESC, r.PkId DESC;
