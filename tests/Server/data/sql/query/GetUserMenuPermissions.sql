-- dataset
-- The user's menus of a system with how many permissions each has, then the user's name.
SELECT m.Id, m.Name, COUNT(p.PkId) AS PermissionCount
FROM Menu m JOIN MenuPermission p ON p.MenuPkId = m.PkId JOIN [User] u ON u.UserGroupPkId = p.UserGroupPkId
WHERE u.Id = @userId AND m.SystemName = @systemName
GROUP BY m.PkId ORDER BY m.ViewOrder;
SELECT TOP 1 Name FROM [User] WHERE Id = @userId;
