-- list
-- @employeePkId: the 360° documents in which the employee has been rated.
SELECT h.PkId AS DocumentPkId, h.DocumentDesc
FROM MultiRaterEvaluationHeader h
WHERE EXISTS (SELECT 1 FROM MultiRaterEvaluationSaveHeader s WHERE s.MultiRaterEvaluationHeaderPkId = h.PkId AND s.EmployeePkId = @employeePkId)
ORDER BY h.DocumentDate DESC;
