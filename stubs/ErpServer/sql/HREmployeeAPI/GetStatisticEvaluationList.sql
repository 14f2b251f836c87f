-- list
-- Body {employeePkId}: the employee's statistic evaluations by document and property.
SELECT PkId AS DocumentPkId, DocumentNumber, DocumentDesc, DocumentDate, PkId AS StatisticPropertyPkId, StatisticPropertyName,
       EvaluationValue, DocumentNumber || ' / ' || substr(DocumentDate, 1, 10) AS DocumentNumberAndDate
FROM StatisticEvaluation WHERE EmployeePkId = @employeePkId ORDER BY DocumentDate DESC, PkId;
