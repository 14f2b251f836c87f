-- dataset
-- @beginDate, @endDate, @employeePkId: the employee confirms his time balance of those days; answers how many were confirmed.
UPDATE EmployeeTimeBalance SET IsVerified = 'Y'
WHERE EmployeePkId = @employeePkId AND IsVerified <> 'Y' AND date(Date) BETWEEN substr(@beginDate, 1, 10) AND substr(@endDate, 1, 10);
SELECT changes() || ' өдрийн цагийн мэдээ баталгаажлаа.' AS Result;
