-- list
-- Body {employeePkId}: the employee's rewards, latest first.
SELECT * FROM EmployeeReward WHERE EmployeePkId = @employeePkId ORDER BY RewardedDate DESC;
