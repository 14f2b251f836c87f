-- object
-- Body {employeePkId}: the profile: names, organization, department, position, hire date, paid social insurance years,
-- vacation days and the photo.
SELECT e.Name AS EmployeeName, e.ParentName, e.OrganizationName, e.DepartmentName, e.PositionName, e.HireDate,
       d.NDSHPaidYear AS NdshPaidYear, e.VacationDay, p.PkId AS EmployeePicturePkId, p.Picture
FROM EmployeeView e LEFT JOIN EmployeeDetail d ON d.PkId = e.PkId LEFT JOIN EmployeePicture p ON p.EmployeePkId = e.PkId
WHERE e.PkId = @employeePkId;
