-- list
-- @PlanPkId: the lines of a work plan in their order, each with its status's name.
SELECT l.*, IFNULL(c.Name, l.EmployeeWorkStatus) AS EmployeeWorkStatusStr
FROM EmployeeWorkPlanLine l LEFT JOIN Constant c ON c.Type = 'EmployeeWorkStatus' AND c.SystemName = 'HREmployeeMobile' AND c.Value = l.EmployeeWorkStatus
WHERE l.EmployeeWorkPlanPkId = @PlanPkId
ORDER BY l.WorkSequence, l.PkId;
