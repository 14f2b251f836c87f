-- list
-- Body {employeePkId}: the employee's contact channels, with their type's name.
SELECT c.*, t.Name AS CommunicationTypeStr FROM EmployeeCommunication c
LEFT JOIN Constant t ON t.Type = 'CommunicationType' AND t.Value = c.CommunicationType
WHERE c.EmployeePkId = @employeePkId ORDER BY c.PkId;
