-- dataset
-- Body {connectionInfo, pocedureName, objectName, userPkId, settingName, settingCode, retailPkId}: the warehouses, item
-- groups, categories, brands or vendors (objectName Warehouse, ItemGroup, ItemCategory, Brand, Customer), each with the
-- number of its items.
WITH Object (Kind, PkId, Id, Name) AS (
  SELECT 'Warehouse', PkId, Id, Name FROM BaseWarehouse WHERE Status = 'Y'
  UNION ALL SELECT 'ItemGroup', PkId, Id, Name FROM ItemGroup
  UNION ALL SELECT 'ItemCategory', PkId, Id, Name FROM BaseItemCategory WHERE Status = 'Y'
  UNION ALL SELECT 'Brand', PkId, Id, Name FROM BaseBrand WHERE Status = 'Y'
  UNION ALL SELECT 'Customer', PkId, Id, Name FROM Customer WHERE CustomerType = 'V' AND Status = 'Y')
SELECT o.PkId, o.Id, o.Name,
       (SELECT COUNT(*) FROM RetailItem i
        WHERE CASE o.Kind WHEN 'ItemGroup' THEN i.ItemGroupPkId WHEN 'ItemCategory' THEN i.ItemCategoryPkId
                          WHEN 'Brand' THEN i.BrandPkId WHEN 'Customer' THEN i.VendorPkId END = o.PkId
           OR (o.Kind = 'Warehouse' AND EXISTS (SELECT 1 FROM InventoryBalance b WHERE b.WarehousePkId = o.PkId AND b.ItemPkId = i.PkId))) AS ItemCount
FROM Object o
WHERE o.Kind = @objectName
ORDER BY o.Id;
