-- dataset
-- @beginDate, @endDate, @employeePkId: the employee's account lines of the period, each with its account's balance at
-- the beginning (BegBal) and end (EndBal) of the period and the account's balance after it (EndAmt); an account with no
-- line in the period comes as one row without a document. A balance is debit less credit on RCV, credit less debit on PBL.
WITH l AS (SELECT *, CASE AccountType WHEN 'RCV' THEN DebitAmt - CreditAmt ELSE CreditAmt - DebitAmt END AS Amount
           FROM EmployeeAccountLine WHERE EmployeePkId = @employeePkId AND date(DocumentDate) <= substr(@endDate, 1, 10)),
a AS (SELECT AccountId, AccountName, AccountType, SUM(CASE WHEN date(DocumentDate) < substr(@beginDate, 1, 10) THEN Amount ELSE 0 END) AS BegBal,
             SUM(Amount) AS EndBal FROM l GROUP BY AccountId, AccountName, AccountType),
p AS (SELECT l.*, a.BegBal + SUM(l.Amount) OVER (PARTITION BY l.AccountId ORDER BY l.DocumentDate, l.PkId) AS EndAmt
      FROM l JOIN a ON a.AccountId = l.AccountId WHERE date(l.DocumentDate) >= substr(@beginDate, 1, 10))
SELECT p.PkId AS DocumentPkId, p.DocumentDate, p.DocumentNumber, p.DocumentDesc, a.AccountId, a.AccountName, a.AccountType, a.BegBal,
       p.DebitAmt, p.CreditAmt, p.EndAmt, a.EndBal
FROM a JOIN p ON p.AccountId = a.AccountId
UNION ALL
SELECT 0, NULL, NULL, NULL, a.AccountId, a.AccountName, a.AccountType, a.BegBal, 0, 0, a.EndBal, a.EndBal
FROM a WHERE NOT EXISTS (SELECT 1 FROM p WHERE p.AccountId = a.AccountId)
ORDER BY 5, 2;
