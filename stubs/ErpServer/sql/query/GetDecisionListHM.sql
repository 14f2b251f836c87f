-- dataset
-- @employeePkId, @type: the decisions about the employee (M) or those he takes part in (O), latest first.
SELECT d.PkId AS DocumentPkId, d.DocumentNumber, d.DocumentDesc, 'Decision' AS DocumentType, d.DocumentDate,
       CASE WHEN d.FileUrl IS NULL THEN 'N' ELSE 'Y' END AS HasAttachedFile, d.BeginDate, d.EndDate, d.DecisionTypeName, d.FileName
FROM Decision d JOIN DecisionEmployee x ON x.DecisionPkId = d.PkId
WHERE x.EmployeePkId = @employeePkId AND x.Type = @type ORDER BY d.DocumentDate DESC;
