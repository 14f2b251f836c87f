-- dataset
-- Body {connectionInfo, pocedureName, retailPkId, balanceType, balanceStatus}: the warehouse's items of one stock status
-- (see GetItemBalanceCountMobileNew) with their balance.
SELECT i.PkId, i.Id, i.Name, w.Name AS WarehouseName, q.EndQty * 1.0 AS EndQty, q.EndQty * 1.0 AS Qty, @balanceStatus AS BalanceStatus
FROM ItemEndQty q JOIN RetailItem i ON i.PkId = q.ItemPkId JOIN BaseWarehouse w ON w.PkId = q.WarehousePkId
WHERE q.WarehousePkId = @retailPkId
  AND CASE WHEN q.EndQty <= 0 THEN 'W' WHEN q.EndQty <= q.MinQty THEN 'E' WHEN q.EndQty <= q.AlertQty THEN 'N'
           WHEN q.EndQty > q.MaxQty THEN 'H' END = @balanceStatus
ORDER BY i.Id;
