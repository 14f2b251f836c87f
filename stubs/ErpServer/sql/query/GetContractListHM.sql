-- dataset
-- @employeePkId: the employee's contracts, latest first.
SELECT PkId AS DocumentPkId, DocumentNumber, DocumentDesc, 'Contract' AS DocumentType, DocumentDate, ContractTypeName, ContractState,
       CASE WHEN EndDate IS NULL THEN 'N' ELSE 'Y' END AS HasEndDate, FileName, BeginDate, EndDate,
       CASE WHEN FileUrl IS NULL THEN 'N' ELSE 'Y' END AS HasAttachedFile
FROM Contract WHERE EmployeePkId = @employeePkId ORDER BY DocumentDate DESC;
