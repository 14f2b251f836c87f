-- list
-- @employeePkId, @documentPkId: the employee's average rating of each property in that 360° document, over all who rated him.
SELECT p.PkId, p.Id, p.Name, AVG(sl.MultiRaterEvaluationValue) AS AverageValue
FROM MultiRaterEvaluationSaveHeader s JOIN MultiRaterEvaluationSaveLine sl ON sl.DocumentPkId = s.DocumentPkId
JOIN MultiRaterProperty p ON p.PkId = sl.MultiRaterPropertyPkId
WHERE s.MultiRaterEvaluationHeaderPkId = @documentPkId AND s.EmployeePkId = @employeePkId
GROUP BY p.PkId, p.Id, p.Name ORDER BY p.Id;
