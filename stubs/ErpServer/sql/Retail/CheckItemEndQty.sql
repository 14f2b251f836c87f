-- none
-- Body {connectionInfo, retailPkId, inventoryLines}: refuses a sale that issues more of an item than the warehouse holds.
WITH Issue (ItemPkId, WarehousePkId, Qty) AS (
  SELECT value ->> 'ItemPkId', IFNULL(NULLIF(value ->> 'WarehousePkId', 0), @retailPkId), SUM(value ->> 'OutQty')
  FROM json_each(IFNULL(@inventoryLines, '[]'))
  WHERE IFNULL(value ->> 'Status', 'A') <> 'D'
  GROUP BY 1, 2)
SELECT 'Үлдэгдэл хүрэлцэхгүй байна: ' || group_concat(i.Name || ' (' || printf('%g', IFNULL(q.EndQty, 0)) || ')', ', ') AS Error
FROM Issue s
JOIN RetailItem i ON i.PkId = s.ItemPkId
LEFT JOIN ItemEndQty q ON q.ItemPkId = s.ItemPkId AND q.WarehousePkId = s.WarehousePkId
WHERE s.Qty > IFNULL(q.EndQty, 0)
HAVING COUNT(*) > 0;
