-- dataset
-- @employeePkId, @dashboardId: the employee's monthly figures for a dashboard (Year, Month, DayCount, Value1, Value2).
-- WorkedTimeDashboard: hours to work and worked; days worked; overtime; overtime on work days; on weekends; lateness.
-- FurloughDashboard: leave hours; sick hours. LagDashboard: lateness. AbsentDashboard: absence hours, a row a year (its chart
-- has a column a row). VacationDashboard: vacation days. A dashboard gets only its own result sets.
WITH b AS (SELECT * FROM EmployeeMonthBalance WHERE EmployeePkId = @employeePkId)
SELECT Year, Month, WorkDays AS DayCount, MainHour AS Value1, WorkedHour AS Value2 FROM b WHERE @dashboardId = 'WorkedTimeDashboard'
UNION ALL SELECT Year, Month, 0, FurloughHour, 0 FROM b WHERE @dashboardId = 'FurloughDashboard'
UNION ALL SELECT Year, Month, 0, LagHour, 0 FROM b WHERE @dashboardId = 'LagDashboard'
UNION ALL SELECT Year, 0, 0, SUM(AbsentHour), 0 FROM b WHERE @dashboardId = 'AbsentDashboard' GROUP BY Year
UNION ALL SELECT Year, Month, VacationDays, 0, 0 FROM b WHERE @dashboardId = 'VacationDashboard'
ORDER BY 1, 2;
WITH b AS (SELECT * FROM EmployeeMonthBalance WHERE EmployeePkId = @employeePkId)
SELECT Year, Month, WorkDays AS DayCount, 0 AS Value1, 0 AS Value2 FROM b WHERE @dashboardId = 'WorkedTimeDashboard'
UNION ALL SELECT Year, Month, 0, IllHour, 0 FROM b WHERE @dashboardId = 'FurloughDashboard'
ORDER BY 1, 2;
SELECT Year, Month, 0 AS DayCount, OverHour AS Value1, 0 AS Value2 FROM EmployeeMonthBalance WHERE EmployeePkId = @employeePkId AND @dashboardId = 'WorkedTimeDashboard' ORDER BY Year, Month;
SELECT Year, Month, 0 AS DayCount, WorkOverHour AS Value1, 0 AS Value2 FROM EmployeeMonthBalance WHERE EmployeePkId = @employeePkId AND @dashboardId = 'WorkedTimeDashboard' ORDER BY Year, Month;
SELECT Year, Month, 0 AS DayCount, WeekendOverHour AS Value1, 0 AS Value2 FROM EmployeeMonthBalance WHERE EmployeePkId = @employeePkId AND @dashboardId = 'WorkedTimeDashboard' ORDER BY Year, Month;
SELECT Year, Month, 0 AS DayCount, LagHour AS Value1, 0 AS Value2 FROM EmployeeMonthBalance WHERE EmployeePkId = @employeePkId AND @dashboardId = 'WorkedTimeDashboard' ORDER BY Year, Month;
