-- list
-- Body {connInfo}: the departments of the signed-in user's organization as a tree (DepartmentParentPkId), by their order.
SELECT d.PkId, d.PkId AS DepartmentPkId, d.ParentPkId AS DepartmentParentPkId, length(d.SortedOrder) / 4 AS Level, d.SortedOrder,
       d.Name AS DepartmentName
FROM Department d JOIN Employee e ON e.OrganizationPkId = d.OrganizationPkId
WHERE e.PkId = @DbConnectionInfo_LoggedUserPkId AND d.Status = 'Y' ORDER BY d.SortedOrder;
