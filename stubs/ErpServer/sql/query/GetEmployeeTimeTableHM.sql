-- dataset
-- @employeePkId: today's work time at each place the employee may register at (its position, radius and Wi-Fi access
-- point), with the server's time and his last registration today.
SELECT strftime('%Y-%m-%dT%H:%M:%S', 'now', 'localtime') AS ServerDate, t.BeginTime, t.EndTime, t.IsWorkDay, l.PkId AS LocationPkId,
       l.Name AS LocationName, l.Latitude, l.Longtitude, l.Radius AS LocationRadius, l.WiFiBssId,
       (SELECT substr(MAX(RegisterDate), 12, 8) FROM EmployeeInOutData WHERE EmployeePkId = @employeePkId AND date(RegisterDate) = date('now', 'localtime')) AS LastRegisterTime
FROM EmployeeTimeTable t JOIN EmployeeTimeLocation el ON el.EmployeePkId = t.EmployeePkId JOIN TimeLocation l ON l.PkId = el.TimeLocationPkId
WHERE t.EmployeePkId = @employeePkId AND t.Date = date('now', 'localtime')
ORDER BY l.PkId;
