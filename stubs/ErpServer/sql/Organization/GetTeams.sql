-- list
-- Body {connInfo}: every team's members (a row per member) with their position and contacts.
SELECT t.PkId AS TeamPkId, t.Name AS TeamName, e.PkId, e.PkId AS EmployeePkId, e.Id AS EmployeeId, e.Name AS EmployeeName,
       e.ParentName AS LastName, e.DepartmentName, e.PositionName, w.WorkPhone AS Mobile, w.WorkEmail AS Email
FROM Team t JOIN EmployeeTeamConfig m ON m.TeamPkId = t.PkId JOIN EmployeeView e ON e.PkId = m.EmployeePkId JOIN Employee w ON w.PkId = e.PkId
ORDER BY t.PkId, e.Id;
