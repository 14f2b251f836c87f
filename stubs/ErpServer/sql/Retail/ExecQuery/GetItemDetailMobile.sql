-- dataset
-- Body {connectionInfo, pocedureName, itemPkId, value, userPkId, settingName, settingCode, retailPkId}: an item (by its
-- PkId, else by its barcode or code in value): the item, its balance at each warehouse and its price in each channel.
CREATE TEMP TABLE IF NOT EXISTS Found (PkId INTEGER);
DELETE FROM temp.Found;
INSERT INTO temp.Found SELECT PkId FROM RetailItem
WHERE (IFNULL(@itemPkId, 0) > 0 AND PkId = @itemPkId) OR (IFNULL(@itemPkId, 0) = 0 AND (Barcode = @value OR Id = @value))
LIMIT 1;
SELECT i.PkId, i.Id, i.Name, i.Barcode, i.ItemGroupPkId, g.Id AS ItemGroupId, i.MeasurePkId, i.Measure AS MeasureId,
       i.BrandPkId, b.Name AS BrandName, i.ItemCategoryPkId, c.Name AS ItemCategoryName, i.VendorPkId, v.Name AS VendorName,
       i.Type, i.InventoryAccountPkId, i.UnitCost AS BasePrice, i.SalePrice, i.UnitCost,
       (SELECT TOTAL(EndQty) FROM ItemEndQty q WHERE q.ItemPkId = i.PkId) AS EndQty
FROM RetailItem i JOIN temp.Found f ON f.PkId = i.PkId
LEFT JOIN ItemGroup g ON g.PkId = i.ItemGroupPkId
LEFT JOIN BaseBrand b ON b.PkId = i.BrandPkId
LEFT JOIN BaseItemCategory c ON c.PkId = i.ItemCategoryPkId
LEFT JOIN Customer v ON v.PkId = i.VendorPkId;
SELECT q.ItemPkId, q.WarehousePkId, w.Id AS WarehouseId, w.Name AS WarehouseName, q.EndQty * 1.0 AS OnHand, q.UnitCost * 1.0 AS UnitCost,
       q.EndQty * q.UnitCost * 1.0 AS EndAmt
FROM ItemEndQty q JOIN temp.Found f ON f.PkId = q.ItemPkId JOIN BaseWarehouse w ON w.PkId = q.WarehousePkId
ORDER BY w.Id;
SELECT p.PriceDate, p.PriceChannelPkId, c.Id AS PriceChannelId, c.Name AS PriceChannelName, p.ItemPkId,
       i.UnitCost * 1.0 AS PurchasePrice, p.Price * 1.0 AS Price, p.WholePrice * 1.0 AS WholePrice, p.WholeQty * 1.0 AS WholeQty
FROM ItemPrice p JOIN temp.Found f ON f.PkId = p.ItemPkId JOIN ItemPriceChannel c ON c.PkId = p.PriceChannelPkId
JOIN RetailItem i ON i.PkId = p.ItemPkId
WHERE p.Status = 'Y' AND p.CustomerPkId IS NULL
ORDER BY c.Id, p.PriceDate;
