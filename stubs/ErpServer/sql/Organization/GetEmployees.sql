-- list
-- Body {connInfo}: the employees of the signed-in user's organization with their department, position, state's name
-- and contacts.
SELECT e.PkId, e.PkId AS EmployeePkId, e.Id AS EmployeeId, e.Name AS EmployeeName, e.ParentName AS LastName, e.DepartmentPkId,
       e.DepartmentName, e.PositionName, e.EmployeeState, c.Name AS EmployeeStateStr, w.WorkPhone AS Mobile, w.WorkEmail AS Email,
       e.HireDate
FROM EmployeeView e JOIN Employee w ON w.PkId = e.PkId JOIN Employee u ON u.OrganizationPkId = e.OrganizationPkId
LEFT JOIN Constant c ON c.Type = 'EmployeeState' AND c.Value = e.EmployeeState
WHERE u.PkId = @DbConnectionInfo_LoggedUserPkId AND IFNULL(e.EmployeeState, '') <> 'Reclusion' ORDER BY e.DepartmentPkId, e.Id;
