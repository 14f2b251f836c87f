-- dataset
-- Body {connectionInfo, pocedureName, priceChannelPkId, userPkId}: the items a channel prices, at its price of today (for
-- everyone), with the whole-sale price and quantity and the stock; no channel: every item at its own sale price.
SELECT i.PkId, i.Id, i.Name, i.Barcode, i.ItemGroupPkId, i.MeasurePkId, i.Measure AS MeasureId, i.Type,
       i.InventoryAccountPkId, i.UnitCost AS BasePrice, IFNULL(p.Price, i.SalePrice) * 1.0 AS SalePrice,
       IFNULL(p.WholePrice, 0) * 1.0 AS WholePrice, IFNULL(p.WholeQty, 0) * 1.0 AS WholeQty, i.UnitCost,
       (SELECT TOTAL(EndQty) FROM ItemEndQty q WHERE q.ItemPkId = i.PkId) AS EndQty
FROM RetailItem i
LEFT JOIN ItemPrice p ON p.PkId = (SELECT x.PkId FROM ItemPrice x
                                   WHERE x.ItemPkId = i.PkId AND x.PriceChannelPkId = @priceChannelPkId AND x.CustomerPkId IS NULL
                                     AND x.Status = 'Y' AND date(x.PriceDate) <= date('now', 'localtime')
                                   ORDER BY x.PriceDate DESC LIMIT 1)
WHERE i.ActiveStatus = 'Y' AND (IFNULL(@priceChannelPkId, 0) = 0 OR p.PkId IS NOT NULL)
ORDER BY i.Id;
