-- list
-- Body {connectionInfo, itemPkId}: a product's materials (ConvertQty of each per product) with their current unit cost.
SELECT i.PkId, i.Id, i.Name, i.Type, i.Measure, i.MeasurePkId, i.InventoryAccountPkId, m.Qty AS ConvertQty,
       i.UnitCost AS CurrentUnitCost, 'Y' AS Status
FROM BillOfMaterialLine m JOIN RetailItem i ON i.PkId = m.ItemPkId
WHERE m.ProductPkId = @itemPkId AND m.Status = 'Y'
ORDER BY m.PkId;
