-- list
-- @ListId (Employee or Team), @employeePkId (the director), @departmentPkId (0: all), @year: the director's tasks of
-- that year by employee or team: how many, how many completed, the average performance in percent.
WITH t AS (SELECT * FROM DirectorTask WHERE DirectorEmployeePkId = @employeePkId AND strftime('%Y', BeginDate) = CAST(@year AS TEXT)
             AND (@departmentPkId = 0 OR DepartmentPkId = @departmentPkId))
SELECT e.DepartmentPkId, t.EmployeePkId, e.Id AS EmployeeId, e.ParentName || ' ' || e.Name AS EmployeeName, NULL AS TeamPkId, NULL AS TeamId, NULL AS TeamName,
       e.PositionName, COUNT(*) AS TaskAllCount, SUM(t.TaskStatus = 'Completed') AS TaskCompletedCount, CAST(AVG(t.TaskPerformance) AS INTEGER) AS TaskPercent, 0 AS MemberCount
FROM t JOIN EmployeeView e ON e.PkId = t.EmployeePkId WHERE @ListId = 'Employee' GROUP BY t.EmployeePkId
UNION ALL
SELECT m.DepartmentPkId, NULL, NULL, NULL, t.TeamPkId, m.Id, m.Name, NULL, COUNT(*), SUM(t.TaskStatus = 'Completed'), CAST(AVG(t.TaskPerformance) AS INTEGER),
       (SELECT COUNT(*) FROM EmployeeTeamConfig c WHERE c.TeamPkId = t.TeamPkId)
FROM t JOIN Team m ON m.PkId = t.TeamPkId WHERE @ListId = 'Team' GROUP BY t.TeamPkId
ORDER BY 4, 7;
