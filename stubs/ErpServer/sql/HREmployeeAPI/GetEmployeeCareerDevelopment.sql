-- list
-- Body {employeePkId}: the career ladder of the employee's position line; the steps up to his position are filled.
WITH Mine (Step, PositionPkId) AS (SELECT CAST(c.StepId AS INTEGER), c.PositionPkId FROM CareerDevelopment c
  JOIN Employee e ON e.PositionPkId = c.PositionPkId JOIN Position p ON p.PkId = e.PositionPkId
  WHERE e.PkId = @employeePkId AND c.PositionName = p.Name)
SELECT c.StepId AS Id, c.ParentStepId AS ParentId, c.PositionName, c.PositionDegreeName, c.Requirements, c.WorkExperience, c.Salary, c.Bonus,
       CAST(c.StepId AS INTEGER) AS [Order], CAST(c.StepId AS INTEGER) <= Mine.Step AS IsFilled, CAST(c.StepId AS INTEGER) = Mine.Step AS IsMain
FROM CareerDevelopment c JOIN Mine ON Mine.PositionPkId = c.PositionPkId ORDER BY CAST(c.StepId AS INTEGER);
