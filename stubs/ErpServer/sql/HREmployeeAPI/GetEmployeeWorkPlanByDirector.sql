-- list
-- @ListId, @DepartmentPkIds ('1,2'), @BeginDate, @EndDate, @WorkPlanType, @EmployeePkId: the work plans of that type
-- that overlap the period: the employee's own (Employee), his teams' (Team), or those of employees (DirectorEmployee) or
-- teams (DirectorTeam) of the departments; each with its lines counted, those finished, and the average percent (a
-- line's own percent, averaged with the checker's once he has given one).
WITH p AS (
  SELECT * FROM EmployeeWorkPlan
  WHERE WorkPlanType = @WorkPlanType AND date(BeginDate) <= substr(@EndDate, 1, 10) AND date(EndDate) >= substr(@BeginDate, 1, 10)
    AND ((@ListId = 'Employee' AND EmployeePkId = @EmployeePkId)
      OR (@ListId = 'Team' AND TeamPkId IN (SELECT TeamPkId FROM EmployeeTeamConfig WHERE EmployeePkId = @EmployeePkId))
      OR (@ListId = 'DirectorEmployee' AND EmployeePkId IS NOT NULL AND instr(',' || @DepartmentPkIds || ',', ',' || DepartmentPkId || ',') > 0)
      OR (@ListId = 'DirectorTeam' AND TeamPkId IS NOT NULL AND instr(',' || @DepartmentPkIds || ',', ',' || DepartmentPkId || ',') > 0)))
SELECT p.PkId, p.DepartmentPkId, d.Name AS DepartmentName, p.WorkPlanType, p.BeginDate, p.EndDate, p.PlanStatus,
       de.ParentName || ' ' || de.Name AS DirectorEmployeeName, ce.ParentName || ' ' || ce.Name AS CompletionEmployeeName,
       p.EmployeePkId, e.Id AS EmployeeId, e.ParentName || ' ' || e.Name AS EmployeeName, p.TeamPkId, t.Id AS TeamId, t.Name AS TeamName, e.PositionName,
       (SELECT COUNT(*) FROM EmployeeWorkPlanLine l WHERE l.EmployeeWorkPlanPkId = p.PkId) AS WorkPlanAllCount,
       (SELECT COUNT(*) FROM EmployeeWorkPlanLine l WHERE l.EmployeeWorkPlanPkId = p.PkId AND l.EmployeeWorkStatus = 'F') AS WorkPlanCompletedCount,
       IFNULL((SELECT AVG(CASE WHEN IFNULL(l.CompletionEmployeePercent, 0) > 0 THEN (l.CompletionEmployeePercent + IFNULL(l.PersonalPercent, 0)) / 2.0
                               ELSE IFNULL(l.PersonalPercent, 0) END) FROM EmployeeWorkPlanLine l WHERE l.EmployeeWorkPlanPkId = p.PkId), 0) AS PlanPercent,
       IFNULL((SELECT SUM(l.PersonalPoint) FROM EmployeeWorkPlanLine l WHERE l.EmployeeWorkPlanPkId = p.PkId), 0) AS PerconalPoint,
       (SELECT COUNT(*) FROM EmployeeTeamConfig c WHERE c.TeamPkId = p.TeamPkId) AS MemberCount
FROM p LEFT JOIN Department d ON d.PkId = p.DepartmentPkId LEFT JOIN EmployeeView e ON e.PkId = p.EmployeePkId LEFT JOIN Team t ON t.PkId = p.TeamPkId
LEFT JOIN Employee de ON de.PkId = p.DirectorEmployeePkId LEFT JOIN Employee ce ON ce.PkId = p.CompletionEmployeePkId
ORDER BY p.BeginDate, p.PkId;
