-- dataset
-- @employeePkId: what the employee owes the company now (PayAmount, his RCV accounts) and what it owes him (ReceiveAmount, PBL).
SELECT IFNULL(SUM(CASE WHEN AccountType = 'RCV' THEN DebitAmt - CreditAmt ELSE 0 END), 0) AS PayAmount,
       IFNULL(SUM(CASE WHEN AccountType = 'PBL' THEN CreditAmt - DebitAmt ELSE 0 END), 0) AS ReceiveAmount
FROM EmployeeAccountLine WHERE EmployeePkId = @employeePkId;
