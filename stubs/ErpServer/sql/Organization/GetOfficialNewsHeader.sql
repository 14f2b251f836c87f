-- list
-- Body {connInfo}: the official news of the signed-in user's organization.
SELECT n.* FROM OfficialNewsHeader n JOIN Employee e ON e.OrganizationPkId = n.OrganizationPkId
WHERE e.PkId = @DbConnectionInfo_LoggedUserPkId ORDER BY n.CreatedDate DESC;
