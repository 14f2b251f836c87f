-- dataset
-- @employeePkId, @inOutMode (0 in, 1 out), @registerType (G location, Q QR code, W Wi-Fi), @isWorkDay, @locationPkId:
-- registers the employee's time now; answers the registered time.
INSERT INTO EmployeeInOutData (EmployeePkId, RegisterDate, InOutMode, RegisterType, IsWorkDay, LocationPkId)
VALUES (@employeePkId, strftime('%Y-%m-%dT%H:%M:%S', 'now', 'localtime'), @inOutMode, @registerType, @isWorkDay, NULLIF(@locationPkId, 0));
SELECT substr(RegisterDate, 12, 8) AS RegisterTime FROM EmployeeInOutData WHERE PkId = last_insert_rowid();
