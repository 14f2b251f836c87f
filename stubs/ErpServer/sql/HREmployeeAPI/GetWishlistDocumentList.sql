-- list
-- Body {EmployeePkId, WishlistType, Year}: the employee's wishes (Wishlist) or petitions (Petition) of the year, with
-- their state's name, latest first.
SELECT w.*, c.Name AS DocumentStatusStr
FROM Wishlist w LEFT JOIN Constant c ON c.Type = 'WishlistStatus' AND c.Value = w.DocumentStatus
WHERE w.EmployeePkId = @EmployeePkId AND w.WishListType = @WishlistType AND CAST(strftime('%Y', w.DocumentDate) AS INTEGER) = @Year
ORDER BY w.DocumentDate DESC, w.PkId DESC;
