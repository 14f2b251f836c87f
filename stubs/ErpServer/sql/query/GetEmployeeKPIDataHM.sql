-- dataset
-- @employeePkId: the employee's KPI result of each evaluated month (Value1: the weighted percents summed).
SELECT EvaluationYear AS Year, EvaluationMonth AS Month, 0 AS DayCount, CAST(ROUND(SUM(KPIPercent * ActualPercent / 100.0)) AS INTEGER) AS Value1, 0 AS Value2
FROM KPIEvaluation WHERE EmployeePkId = @employeePkId AND EvaluationType = 'M'
GROUP BY EvaluationYear, EvaluationMonth ORDER BY EvaluationYear, EvaluationMonth;
