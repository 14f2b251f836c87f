-- dataset
-- @employeePkId: the departments whose requests the employee decides (his RequestDirector lines).
SELECT DISTINCT d.* FROM Department d JOIN DepartmentLine l ON l.DepartmentPkId = d.PkId
WHERE l.RequestType = 'RequestDirector' AND l.EmployeePkId = @employeePkId ORDER BY d.SortedOrder;
