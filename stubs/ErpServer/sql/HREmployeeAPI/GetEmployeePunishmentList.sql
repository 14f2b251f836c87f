-- list
-- Body {employeePkId}: the employee's disciplinary punishments, latest first.
SELECT PkId, EmployeePkId, PunishmentTypeName, PunishedDate, Punishment, TakenAction, FileName, FileType FROM EmployeePunishment
WHERE EmployeePkId = @employeePkId ORDER BY PunishedDate DESC;
