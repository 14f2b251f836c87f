-- dataset
-- @beginDate, @endDate, @employeePkId: the employee's work days from beginDate to endDate, their work and lunch times.
SELECT Date || 'T00:00:00' AS Date, IsHoliday, IsWorkDay, Date || 'T' || BeginTime || ':00' AS BeginDateTime, Date || 'T' || EndTime || ':00' AS EndDateTime,
       Date || 'T' || BeginLunchTime || ':00' AS BeginLunchDateTime, Date || 'T' || EndLunchTime || ':00' AS EndLunchDateTime
FROM EmployeeTimeTable WHERE EmployeePkId = @employeePkId AND Date BETWEEN substr(@beginDate, 1, 10) AND substr(@endDate, 1, 10) ORDER BY Date;
