-- dataset
-- @employeePkId: the videos of the employee's organization, for all of it or for his department, with their type's name.
SELECT v.*, t.Name AS VideoTypeName, o.Name AS OrganizationName, d.Name AS DepartmentName
FROM VideoFile v JOIN Employee e ON e.PkId = @employeePkId AND e.OrganizationPkId = v.OrganizationPkId
JOIN VideoType t ON t.PkId = v.VideoTypePkId JOIN Organization o ON o.PkId = v.OrganizationPkId LEFT JOIN Department d ON d.PkId = v.DepartmentPkId
WHERE v.DepartmentPkId IS NULL OR v.DepartmentPkId = e.DepartmentPkId ORDER BY v.VideoTypePkId, v.Id;
