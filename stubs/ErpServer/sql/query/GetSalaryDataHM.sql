-- dataset
-- @year, @month, @employeePkId: the employee's salary card of that payroll month, line by line (columns A, B and C).
SELECT s.EmployeePkId, d.Id AS DepartmentId, d.Name AS DepartmentName, e.Id AS EmployeeId, e.ParentName || ' ' || e.Name AS EmployeeName,
       s.AProperty, s.AValue, s.BProperty, s.BValue, s.CProperty, s.CValue
FROM SalaryCard s JOIN Employee e ON e.PkId = s.EmployeePkId LEFT JOIN Department d ON d.PkId = e.DepartmentPkId
WHERE s.EmployeePkId = @employeePkId AND s.PayrollYear = @year AND s.PayrollMonth = @month
ORDER BY s.Sequence;
