-- list
-- Body {connectionInfo, beginDate, endDate, warehousePkId, customerPkId}: the order sheets of the days, of a warehouse
-- and a vendor when given.
SELECT h.DocumentPkId, h.DocumentNumber, h.DocumentDate, h.DocumentDesc, h.DocumentType, h.CustomerPkId, c.Id AS CustomerId,
       c.Name AS CustomerName, h.WarehousePkId, w.Id AS WarehouseId, w.Name AS WarehouseName, h.OrderStatus AS DocumentStatus,
       (SELECT TOTAL(l.Qty) FROM BaseOrderSheetLine l WHERE l.DocumentPkId = h.DocumentPkId) AS TotalQty,
       (SELECT TOTAL(l.ReceiptQty) FROM BaseOrderSheetLine l WHERE l.DocumentPkId = h.DocumentPkId) AS TotalReceiptQty,
       h.ReceiptDate, h.CreatedBy, h.CreatedDate
FROM BaseOrderSheetHeader h
LEFT JOIN Customer c ON c.PkId = h.CustomerPkId
LEFT JOIN BaseWarehouse w ON w.PkId = h.WarehousePkId
WHERE date(h.DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@warehousePkId, 0) = 0 OR h.WarehousePkId = @warehousePkId)
  AND (IFNULL(@customerPkId, 0) = 0 OR h.CustomerPkId = @customerPkId)
ORDER BY h.DocumentDate, h.DocumentNumber;
