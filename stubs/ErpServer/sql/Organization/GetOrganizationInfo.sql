-- object
-- Body {connInfo}: the profile of the signed-in user's organization, with its logo (base64).
SELECT o.PkId, o.Name AS OrganizationName, o.EstablishedDate, strftime('%Y/%m/%d', o.EstablishedDate) AS EstablishedDateString,
       b.Name AS BusinessTypeName, o.DirectorName, o.Addess AS Address, o.PhoneNumber, o.Mission, o.Foresight, o.Goal, o.Catchword, o.Wealth, o.Logo
FROM Organization o JOIN Employee e ON e.OrganizationPkId = o.PkId LEFT JOIN BusinessType b ON b.PkId = o.BusinessTypePkId
WHERE e.PkId = @DbConnectionInfo_LoggedUserPkId;
