-- dataset
-- @beginDate, @endDate, @employeePkId: the employee's registrations of those days, with the weekday, the device and in or out.
SELECT date(RegisterDate) || 'T00:00:00' AS Date,
       CASE strftime('%w', RegisterDate) WHEN '0' THEN 'Ням' WHEN '1' THEN 'Даваа' WHEN '2' THEN 'Мягмар' WHEN '3' THEN 'Лхагва'
         WHEN '4' THEN 'Пүрэв' WHEN '5' THEN 'Баасан' ELSE 'Бямба' END AS DateName,
       CASE RegisterType WHEN 'G' THEN 'Байршил' WHEN 'Q' THEN 'QR код' WHEN 'W' THEN 'WiFi' ELSE 'Хурууны хээ' END AS DeviceType,
       CASE InOutMode WHEN 0 THEN 'Ирсэн' ELSE 'Явсан' END AS InOutType, substr(RegisterDate, 12, 5) AS Time
FROM EmployeeInOutData
WHERE EmployeePkId = @employeePkId AND date(RegisterDate) BETWEEN substr(@beginDate, 1, 10) AND substr(@endDate, 1, 10)
ORDER BY RegisterDate;
