-- list
-- @EmployeePkId, @DirectorEmployeePkId (0: any director), @TaskStatus ('': all), @Year: the employee's tasks, with the
-- names of the director and the employee.
SELECT t.*, d.ParentName || ' ' || d.Name AS DirectorEmployeeName, e.ParentName || ' ' || e.Name AS EmployeeName
FROM DirectorTask t LEFT JOIN Employee d ON d.PkId = t.DirectorEmployeePkId LEFT JOIN Employee e ON e.PkId = t.EmployeePkId
WHERE t.EmployeePkId = @EmployeePkId AND (@DirectorEmployeePkId = 0 OR t.DirectorEmployeePkId = @DirectorEmployeePkId)
  AND (IFNULL(@TaskStatus, '') = '' OR t.TaskStatus = @TaskStatus) AND strftime('%Y', t.BeginDate) = CAST(@Year AS TEXT)
ORDER BY t.EndDate, t.PkId;
