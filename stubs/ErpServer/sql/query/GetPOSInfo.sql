-- dataset
-- Parameters retailPkId, posPkId: everything a POS sells from, as the ERP's procedure answers it: 42 tables, of which the
-- app reads 2 Company, 7 ItemView, 11 Retail, 27 DiscountTemplate, 28 DiscountTemplateLine, 29 ItemDiscount,
-- 32 ItemPrice, 35 ItemPriceChannel and 41 POS; the others (the desktop POS's cards, vouchers, bonus, ...) come empty.
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT PkId, Id, Name, RegistryNumber, 'Y' AS Status FROM Company ORDER BY PkId;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
-- 7: the items with their group, brand, category, vendor and the store's stock
SELECT i.PkId, i.Id, i.Name, i.Name AS PrintName, i.Barcode, i.Type, i.SalePrice, i.SalePrice AS BasePrice, i.UnitCost,
       i.HasVat, i.HasCityTax, i.ItemGroupPkId, i.ItemCategoryPkId, c.Name AS ItemCategoryName, i.BrandPkId, b.Id AS BrandId,
       b.Name AS BrandName, v.Name AS VendorName, i.DepartmentPkId, d.Name AS DepartmentName, i.MeasurePkId, i.Measure,
       i.InventoryAccountPkId, q.EndQty, 'Y' AS IsUseDiscount, i.ActiveStatus, 'Y' AS Status
FROM RetailItem i
LEFT JOIN BaseItemCategory c ON c.PkId = i.ItemCategoryPkId
LEFT JOIN BaseBrand b ON b.PkId = i.BrandPkId
LEFT JOIN Customer v ON v.PkId = i.VendorPkId
LEFT JOIN Department d ON d.PkId = i.DepartmentPkId
LEFT JOIN ItemEndQty q ON q.ItemPkId = i.PkId AND q.WarehousePkId = @retailPkId
ORDER BY i.Id;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
-- 11: the stores' sale settings
SELECT * FROM Retail WHERE Status = 'Y' ORDER BY PkId;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
-- 27, 28, 29: the discount templates, their lines and the items' own discounts
SELECT * FROM DiscountTemplate WHERE Status = 'Y' ORDER BY PkId;
SELECT * FROM DiscountTemplateLine WHERE Status = 'Y' ORDER BY PkId;
SELECT * FROM ItemDiscount WHERE Status = 'Y' ORDER BY PkId;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
-- 32: the prices
SELECT * FROM ItemPrice WHERE Status = 'Y' ORDER BY PkId;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
-- 35: the price channels
SELECT * FROM ItemPriceChannel ORDER BY PkId;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
SELECT NULL AS PkId WHERE 0;
-- 41: the POS
SELECT * FROM POS WHERE PkId = @posPkId;
