-- list
-- @DepartmentPkIds ('1,2'), @BeginDate, @EndDate: the employees of those departments with the number of daily reports
-- each wrote in the period.
SELECT e.DepartmentPkId, e.DepartmentId, e.DepartmentName, e.PkId AS EmployeePkId, e.Id AS EmployeeId, e.ParentName || ' ' || e.Name AS EmployeeName,
       e.PositionName, (SELECT COUNT(*) FROM EmployeeDailyReport r WHERE r.EmployeePkId = e.PkId
                          AND date(r.DocumentDate) BETWEEN substr(@BeginDate, 1, 10) AND substr(@EndDate, 1, 10)) AS ReportCount
FROM EmployeeView e
WHERE instr(',' || @DepartmentPkIds || ',', ',' || e.DepartmentPkId || ',') > 0 AND IFNULL(e.EmployeeState, '') <> 'Reclusion'
ORDER BY e.DepartmentPkId, e.Name;
