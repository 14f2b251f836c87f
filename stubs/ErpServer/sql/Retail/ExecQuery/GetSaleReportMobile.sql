-- dataset
-- Body {queryName, reportType, beginDate, endDate, retailPkId, warehousePkId, customerPkId, brandPkId, itemCategoryPkId,
-- itemGroupPkId, itemPkId, userPkId}: the sales of the days (of the store given as warehousePkId, and of the customer,
-- brand, category, group and item given) summed by the report's key: Day, Month, Seller, SaleTime (hour), Cashier,
-- Customer, Item, Retail, Brand, Department. CashBill sums each day's payments by type (bills, sales, refunds);
-- NoSaleItem lists the store's items in stock that did not sell.
WITH Line AS (
  SELECT h.DocumentPkId, date(h.DocumentDate) AS Day, strftime('%H', h.CreatedDate) AS Hour, l.ItemPkId, l.Qty,
         l.BaseAmount, l.ItemDiscount, l.PayAmount, s.Name AS SellerName, u.Name AS CashierName, c.Name AS CustomerName,
         w.Name AS RetailName, b.Name AS BrandName, d.Id AS DepartmentId, d.Name AS DepartmentName, i.Id AS ItemId,
         i.Name AS ItemName
  FROM SaleHeader h
  JOIN SaleLine l ON l.DocumentPkId = h.DocumentPkId
  JOIN RetailItem i ON i.PkId = l.ItemPkId
  LEFT JOIN BaseSeller s ON s.PkId = h.SellerPkId
  LEFT JOIN [User] u ON u.PkId = h.CashierPkId
  LEFT JOIN Customer c ON c.PkId = h.CustomerPkId
  LEFT JOIN BaseWarehouse w ON w.PkId = h.RetailPkId
  LEFT JOIN BaseBrand b ON b.PkId = i.BrandPkId
  LEFT JOIN Department d ON d.PkId = i.DepartmentPkId
  WHERE date(h.DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
    AND (IFNULL(@warehousePkId, 0) = 0 OR h.RetailPkId = @warehousePkId)
    AND (IFNULL(@customerPkId, 0) = 0 OR h.CustomerPkId = @customerPkId)
    AND (IFNULL(@brandPkId, 0) = 0 OR i.BrandPkId = @brandPkId)
    AND (IFNULL(@itemCategoryPkId, 0) = 0 OR i.ItemCategoryPkId = @itemCategoryPkId)
    AND (IFNULL(@itemGroupPkId, 0) = 0 OR i.ItemGroupPkId = @itemGroupPkId)
    AND (IFNULL(@itemPkId, 0) = 0 OR l.ItemPkId = @itemPkId))
SELECT CASE @reportType WHEN 'Day' THEN Day || 'T00:00:00' END AS DocumentDate,
       CASE @reportType WHEN 'Month' THEN CAST(strftime('%m', Day) AS INTEGER) END AS SaleMonth,
       CASE @reportType WHEN 'SaleTime' THEN Hour || ':00' END AS SaleTime,
       CASE @reportType WHEN 'Seller' THEN IFNULL(SellerName, '-') END AS SellerName,
       CASE @reportType WHEN 'Cashier' THEN CashierName END AS CashierName,
       CASE @reportType WHEN 'Customer' THEN IFNULL(CustomerName, 'Иргэн') END AS CustomerName,
       CASE @reportType WHEN 'Item' THEN ItemId END AS ItemId,
       CASE @reportType WHEN 'Item' THEN ItemName END AS ItemName,
       CASE @reportType WHEN 'Retail' THEN RetailName END AS RetailName,
       NULL AS WarehouseName,
       CASE @reportType WHEN 'Brand' THEN IFNULL(BrandName, '-') END AS BrandName,
       CASE @reportType WHEN 'Department' THEN DepartmentId END AS DepartmentId,
       CASE @reportType WHEN 'Department' THEN DepartmentName END AS DepartmentName,
       NULL AS PaymentType, TOTAL(Qty) AS Qty, TOTAL(BaseAmount) AS BaseAmount, TOTAL(ItemDiscount) AS DiscountAmount,
       TOTAL(PayAmount) AS Amount, TOTAL(PayAmount) AS SaleAmount, 0.0 AS RefundAmount, COUNT(DISTINCT DocumentPkId) * 1.0 AS SaleCount
FROM Line
WHERE @reportType IN ('Day', 'Month', 'SaleTime', 'Seller', 'Cashier', 'Customer', 'Item', 'Retail', 'Brand', 'Department')
GROUP BY 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13
UNION ALL
SELECT date(h.DocumentDate) || 'T00:00:00', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL,
       CASE p.PaymentType WHEN 'CASH' THEN 'Бэлэн' WHEN 'BANK' THEN 'Банк' WHEN 'LOAN' THEN 'Зээл' ELSE p.PaymentType END,
       NULL, NULL, NULL, TOTAL(p.Amount), TOTAL(p.Amount), 0.0, COUNT(DISTINCT h.DocumentPkId) * 1.0
FROM SaleHeader h JOIN SalePaymentLine p ON p.DocumentPkId = h.DocumentPkId
WHERE @reportType = 'CashBill' AND date(h.DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@warehousePkId, 0) = 0 OR h.RetailPkId = @warehousePkId)
GROUP BY 1, 14
UNION ALL
SELECT NULL, NULL, NULL, NULL, NULL, NULL, i.Id, i.Name, NULL, w.Name, NULL, NULL, NULL, NULL, q.EndQty * 1.0, NULL, NULL,
       NULL, NULL, NULL, NULL
FROM ItemEndQty q JOIN RetailItem i ON i.PkId = q.ItemPkId JOIN BaseWarehouse w ON w.PkId = q.WarehousePkId
WHERE @reportType = 'NoSaleItem' AND q.EndQty > 0
  AND (IFNULL(@warehousePkId, 0) = 0 OR q.WarehousePkId = @warehousePkId)
  AND NOT EXISTS (SELECT 1 FROM Line l WHERE l.ItemPkId = q.ItemPkId)
ORDER BY 1, 2, 3, 4, 5, 6, 7, 10, 14;
