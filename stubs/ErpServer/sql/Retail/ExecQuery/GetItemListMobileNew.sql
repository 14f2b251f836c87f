-- dataset
-- Body {connectionInfo, pocedureName, filterType, filterPkId, userPkId, settingName, settingCode, retailPkId}: the items of
-- a warehouse, item group, category, brand or vendor (filterType as GetItemFilterMobile's objectName; none: every item)
-- with their prices and their balance (at that warehouse, else at the store).
SELECT i.PkId, i.Id, i.Name, i.Barcode, i.ItemGroupPkId, g.Id AS ItemGroupId, i.MeasurePkId, i.Measure AS MeasureId,
       i.Measure AS MeasureName, i.BrandPkId, b.Id AS BrandId, b.Name AS BrandName, i.ItemCategoryPkId, c.Id AS ItemCategoryId,
       c.Name AS ItemCategoryName, i.VendorPkId, v.Name AS VendorName, i.Type, i.InventoryAccountPkId, i.UnitCost AS BasePrice,
       i.SalePrice, i.UnitCost, IFNULL(q.EndQty, 0) * 1.0 AS EndQty
FROM RetailItem i
LEFT JOIN ItemGroup g ON g.PkId = i.ItemGroupPkId
LEFT JOIN BaseBrand b ON b.PkId = i.BrandPkId
LEFT JOIN BaseItemCategory c ON c.PkId = i.ItemCategoryPkId
LEFT JOIN Customer v ON v.PkId = i.VendorPkId
LEFT JOIN ItemEndQty q ON q.ItemPkId = i.PkId
  AND q.WarehousePkId = CASE WHEN @filterType = 'Warehouse' THEN @filterPkId ELSE @retailPkId END
WHERE i.ActiveStatus = 'Y'
  AND CASE @filterType WHEN 'ItemGroup' THEN i.ItemGroupPkId = @filterPkId WHEN 'ItemCategory' THEN i.ItemCategoryPkId = @filterPkId
                       WHEN 'Brand' THEN i.BrandPkId = @filterPkId WHEN 'Customer' THEN i.VendorPkId = @filterPkId
                       WHEN 'Vendor' THEN i.VendorPkId = @filterPkId WHEN 'Warehouse' THEN q.ItemPkId IS NOT NULL ELSE 1 END
ORDER BY i.Id;
