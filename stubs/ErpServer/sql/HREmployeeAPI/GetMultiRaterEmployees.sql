-- list
-- @employeePkId, @documentPkId: the others the employee rates in that document, with his rating's document when he has
-- rated one (MultiRaterSaveHeaderPkId, else 0) and the document's header (HeaderPkId).
SELECT l.PkId, l.DocumentPkId, e.OrganizationPkId, e.OrganizationName, e.DepartmentPkId, e.DepartmentName, e.PositionPkId, e.PositionName,
       l.EmployeePkId, e.Id AS EmployeeId, e.ParentName || ' ' || e.Name AS EmployeeName, l.MultiRaterTemplatePkId, t.Name AS MultiRaterTemplateName,
       IFNULL((SELECT s.DocumentPkId FROM MultiRaterEvaluationSaveHeader s WHERE s.MultiRaterEvaluationHeaderPkId = h.PkId AND s.EmployeePkId = l.EmployeePkId
               AND s.EvaluateEmployeePkId = @employeePkId), 0) AS MultiRaterSaveHeaderPkId, h.PkId AS HeaderPkId
FROM MultiRaterEvaluationLine l JOIN MultiRaterEvaluationHeader h ON h.DocumentPkId = l.DocumentPkId JOIN EmployeeView e ON e.PkId = l.EmployeePkId
LEFT JOIN MultiRaterTemplate t ON t.PkId = l.MultiRaterTemplatePkId
WHERE l.DocumentPkId = @documentPkId AND l.EmployeePkId <> @employeePkId
ORDER BY e.Name;
