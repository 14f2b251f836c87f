-- dataset
-- @employeePkId: the employee's payroll by month: the salary due, rewards, base salary, overtime pay and all additions,
-- one result set each (PayrollYear, PayrollMonth, Value).
SELECT PayrollYear, PayrollMonth, MonthlySalary AS Value FROM EmployeePayroll WHERE EmployeePkId = @employeePkId ORDER BY PayrollYear, PayrollMonth;
SELECT PayrollYear, PayrollMonth, RewardSalary AS Value FROM EmployeePayroll WHERE EmployeePkId = @employeePkId ORDER BY PayrollYear, PayrollMonth;
SELECT PayrollYear, PayrollMonth, OfficialSalary AS Value FROM EmployeePayroll WHERE EmployeePkId = @employeePkId ORDER BY PayrollYear, PayrollMonth;
SELECT PayrollYear, PayrollMonth, ExtraTimeSalary AS Value FROM EmployeePayroll WHERE EmployeePkId = @employeePkId ORDER BY PayrollYear, PayrollMonth;
SELECT PayrollYear, PayrollMonth, ExtraSalary AS Value FROM EmployeePayroll WHERE EmployeePkId = @employeePkId ORDER BY PayrollYear, PayrollMonth;
