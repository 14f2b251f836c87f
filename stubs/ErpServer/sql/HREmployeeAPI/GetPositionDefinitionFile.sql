-- object
-- Body {connInfo, employeePkId}: the description (a Word file) of the employee's position.
SELECT d.FileName, d.FileData FROM PositionDefinition d JOIN Employee e ON e.PositionPkId = d.PositionPkId WHERE e.PkId = @employeePkId;
