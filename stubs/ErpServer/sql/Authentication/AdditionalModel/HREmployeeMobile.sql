-- model: Company=object, DirectorDepartments=list, CurrentEmployee=object
-- The HR Employee app's part of the sign-in (AdditionalModel): the company, the departments whose requests the user
-- decides (his RequestDirector lines), and the user's own employee row (a user's PkId is his employee's).
SELECT * FROM Company ORDER BY PkId LIMIT 1;
SELECT DISTINCT d.* FROM Department d JOIN DepartmentLine l ON l.DepartmentPkId = d.PkId JOIN [User] u ON u.PkId = l.EmployeePkId
WHERE l.RequestType = 'RequestDirector' AND u.Id = @CurrentUser_Id COLLATE NOCASE ORDER BY d.SortedOrder;
SELECT e.* FROM EmployeeView e JOIN [User] u ON u.PkId = e.PkId WHERE u.Id = @CurrentUser_Id COLLATE NOCASE;
