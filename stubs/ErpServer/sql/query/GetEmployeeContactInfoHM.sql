-- dataset
-- @employeePkId: the employee's business card: names, organization, department, position, phones and e-mails.
SELECT e.OrganizationName, e.DepartmentName, e.Id, e.Name, e.ParentName, e.PositionName,
       (SELECT PhoneNumber FROM EmployeeCommunication WHERE EmployeePkId = e.PkId AND CommunicationType = 'MobileNumber' ORDER BY PkId LIMIT 1) AS PrivateMobile,
       w.WorkPhone, (SELECT PhoneNumber FROM EmployeeCommunication WHERE EmployeePkId = e.PkId AND CommunicationType = 'Email' ORDER BY PkId LIMIT 1) AS PrivateEmail,
       w.WorkEmail
FROM EmployeeView e JOIN Employee w ON w.PkId = e.PkId WHERE e.PkId = @employeePkId;
