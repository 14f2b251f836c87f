-- list
-- @PropertyPkId (a team when @IsDirector is Y, else an employee: the tasks of his teams), @DirectorEmployeePkId (0: any
-- director), @TaskStatus ('': all), @Year: the teams' tasks, with the names of the director and the team.
SELECT t.*, d.ParentName || ' ' || d.Name AS DirectorEmployeeName, m.Name AS TeamName
FROM DirectorTask t JOIN Team m ON m.PkId = t.TeamPkId LEFT JOIN Employee d ON d.PkId = t.DirectorEmployeePkId
WHERE ((@IsDirector = 'Y' AND t.TeamPkId = @PropertyPkId) OR (@IsDirector <> 'Y' AND t.TeamPkId IN (SELECT TeamPkId FROM EmployeeTeamConfig WHERE EmployeePkId = @PropertyPkId)))
  AND (@DirectorEmployeePkId = 0 OR t.DirectorEmployeePkId = @DirectorEmployeePkId)
  AND (IFNULL(@TaskStatus, '') = '' OR t.TaskStatus = @TaskStatus) AND strftime('%Y', t.BeginDate) = CAST(@Year AS TEXT)
ORDER BY t.EndDate, t.PkId;
