-- dataset
-- @employeePkId, @tagId, @isDirector, @isTeam, @year, @directorEmployeePkId, @teamPkId: the tags of a task list
-- (TagId, TagName, TagCount). The tasks: a director's (@isDirector Y: given by @employeePkId, to employees or, @isTeam
-- Y, to teams); else an employee's own (@isTeam N) or his teams' (@isTeam Y: @teamPkId's, or those of the teams
-- @employeePkId is in), given by @directorEmployeePkId when not 0. Tags: Y their years, D the departments of @year's,
-- S the states of @year's.
WITH t AS (
  SELECT * FROM DirectorTask
  WHERE (@isDirector = 'Y' AND DirectorEmployeePkId = @employeePkId AND ((@isTeam = 'Y' AND TeamPkId IS NOT NULL) OR (@isTeam <> 'Y' AND EmployeePkId IS NOT NULL)))
     OR (@isDirector <> 'Y' AND (@directorEmployeePkId = 0 OR DirectorEmployeePkId = @directorEmployeePkId)
         AND ((@isTeam <> 'Y' AND EmployeePkId = @employeePkId)
              OR (@isTeam = 'Y' AND TeamPkId IS NOT NULL AND ((@teamPkId <> 0 AND TeamPkId = @teamPkId)
                  OR (@teamPkId = 0 AND TeamPkId IN (SELECT TeamPkId FROM EmployeeTeamConfig WHERE EmployeePkId = @employeePkId)))))))
SELECT strftime('%Y', BeginDate) AS TagId, strftime('%Y', BeginDate) || ' он' AS TagName, COUNT(*) AS TagCount FROM t WHERE @tagId = 'Y' GROUP BY 1
UNION ALL
SELECT CAST(t.DepartmentPkId AS TEXT), d.Name, COUNT(*) FROM t LEFT JOIN Department d ON d.PkId = t.DepartmentPkId
WHERE @tagId = 'D' AND strftime('%Y', t.BeginDate) = CAST(@year AS TEXT) GROUP BY t.DepartmentPkId, d.Name
UNION ALL
SELECT TaskStatus, TaskStatus, COUNT(*) FROM t WHERE @tagId = 'S' AND strftime('%Y', BeginDate) = CAST(@year AS TEXT) GROUP BY TaskStatus
ORDER BY 1;
