-- dataset
-- Parameters beginDate, endDate, departmentPkIds, warehousePkIds, itemGroupPkId, itemPkIds, brandPkIds, vendorPkIds,
-- priceType, departmentType, itemCategoryPkIds, userPkId (the lists comma separated, empty: all): each item's balance
-- at each warehouse at the end date, at its unit cost.
SELECT w.Name AS WarehouseName, i.Id AS ItemId, i.Name AS ItemName, b.UnitCost * 1.0 AS UnitCost,
       (b.Qty + IFNULL((SELECT SUM(l.InQty - l.OutQty) FROM InventoryLine l WHERE l.WarehousePkId = b.WarehousePkId
                        AND l.ItemPkId = b.ItemPkId AND date(l.DocumentDate) <= date(@endDate)), 0)) * 1.0 AS EndQuantity,
       (b.Qty + IFNULL((SELECT SUM(l.InQty - l.OutQty) FROM InventoryLine l WHERE l.WarehousePkId = b.WarehousePkId
                        AND l.ItemPkId = b.ItemPkId AND date(l.DocumentDate) <= date(@endDate)), 0)) * b.UnitCost * 1.0 AS EndAmt
FROM InventoryBalance b
JOIN RetailItem i ON i.PkId = b.ItemPkId
JOIN BaseWarehouse w ON w.PkId = b.WarehousePkId
WHERE (IFNULL(@warehousePkIds, '') = '' OR ',' || @warehousePkIds || ',' LIKE '%,' || b.WarehousePkId || ',%')
  AND (IFNULL(@itemPkIds, '') = '' OR ',' || @itemPkIds || ',' LIKE '%,' || i.PkId || ',%')
  AND (IFNULL(@brandPkIds, '') = '' OR ',' || @brandPkIds || ',' LIKE '%,' || i.BrandPkId || ',%')
  AND (IFNULL(@vendorPkIds, '') = '' OR ',' || @vendorPkIds || ',' LIKE '%,' || i.VendorPkId || ',%')
  AND (IFNULL(@itemCategoryPkIds, '') = '' OR ',' || @itemCategoryPkIds || ',' LIKE '%,' || i.ItemCategoryPkId || ',%')
  AND (IFNULL(@itemGroupPkId, 0) = 0 OR i.ItemGroupPkId = @itemGroupPkId)
ORDER BY w.Name, i.Id;
