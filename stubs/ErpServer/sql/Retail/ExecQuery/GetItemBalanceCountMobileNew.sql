-- dataset
-- Body {connectionInfo, pocedureName, retailPkId}: how many of the warehouse's items are finished (W: none left), at or
-- below their minimum (E), at or below their alert level (N) and above their maximum (H); every status, 0 when none.
WITH Status (BalanceStatus) AS (VALUES ('W'), ('E'), ('N'), ('H')),
     Item AS (SELECT CASE WHEN EndQty <= 0 THEN 'W' WHEN EndQty <= MinQty THEN 'E' WHEN EndQty <= AlertQty THEN 'N'
                          WHEN EndQty > MaxQty THEN 'H' END AS BalanceStatus
              FROM ItemEndQty WHERE WarehousePkId = @retailPkId)
SELECT s.BalanceStatus, COUNT(i.BalanceStatus) * 1.0 AS BalanceCount
FROM Status s LEFT JOIN Item i ON i.BalanceStatus = s.BalanceStatus
GROUP BY s.BalanceStatus;
