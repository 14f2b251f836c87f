-- list
-- @employeePkId: the open 360° evaluation documents the employee takes part in.
SELECT h.PkId, h.DocumentPkId, h.DocumentDate, h.DocumentNumber, h.DocumentDesc, h.DocumentType, h.OrganizationPkId, h.DepartmentPkId, h.DocumentStatus
FROM MultiRaterEvaluationHeader h
WHERE h.DocumentStatus = 'Open' AND EXISTS (SELECT 1 FROM MultiRaterEvaluationLine l WHERE l.DocumentPkId = h.DocumentPkId AND l.EmployeePkId = @employeePkId)
ORDER BY h.DocumentDate DESC;
