-- list
-- Body {DbConnectionInfo, CurrentUser, ShowAllList}: the open orders (not done, OrderStatus D), all of them or only those
-- the user serves as waiter, oldest first.
SELECT * FROM OrderHeader
WHERE IFNULL(OrderStatus, '') <> 'D' AND (@ShowAllList = 1 OR WaiterPkId = @CurrentUser_PkId)
ORDER BY CreatedDate, PkId;
