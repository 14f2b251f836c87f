-- list
-- @employeePkId, @evaluationYear, @evaluationMonth (a month, or a quarter by Q), @evaluationType: the employee's KPI
-- evaluation of that period: each property's weight, the percent reached and its weighted value.
SELECT PkId, KPIPropertyPkId, KPIPropertyId, KPIPropertyName, KPIPercent, ActualPercent, KPIPercent * ActualPercent / 100.0 AS ActualValue, PropertyDescription
FROM KPIEvaluation
WHERE EmployeePkId = @employeePkId AND EvaluationYear = @evaluationYear AND EvaluationMonth = @evaluationMonth AND EvaluationType = IFNULL(@evaluationType, 'M')
ORDER BY KPIPropertyId;
