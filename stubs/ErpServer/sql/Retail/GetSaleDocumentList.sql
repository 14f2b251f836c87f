-- list
-- Body {connectionInfo, beginDate, endDate, retailPkId, cashierPkId, warehousePkId, customerPkId, brandPkId,
-- itemCategoryPkId, itemGroupPkId, filterPkId}: the store's sales of the days, narrowed by the filters given (a brand,
-- category or group: the sales with such an item).
SELECT h.DocumentPkId, h.DocumentNumber, h.DocumentDate, h.DocumentType, h.DocumentDesc, h.BillNumber, h.RetailPkId,
       h.CashierPkId, h.CustomerPkId, h.SellerPkId, h.TaxBillNo, h.TaxBillDate, h.TotalAmount, h.TotalBaseAmount,
       h.TotalPayAmount, h.TotalAmountNonVat, h.VatAmount, h.CityTaxAmount, h.TotalDiscountAmount, h.TotalItemDiscount,
       h.CashAmount, h.BankAmount, h.LoanAmount, h.TotalItemQty, h.TotalItemCount, h.CreatedBy, h.CreatedDate,
       h.CustomerName AS LoanCustomerName
FROM SaleHeader h
WHERE date(h.DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@retailPkId, 0) = 0 OR h.RetailPkId = @retailPkId)
  AND (IFNULL(@cashierPkId, 0) = 0 OR h.CashierPkId = @cashierPkId)
  AND (IFNULL(@warehousePkId, 0) = 0 OR h.RetailPkId = @warehousePkId)
  AND (IFNULL(@customerPkId, 0) = 0 OR h.CustomerPkId = @customerPkId)
  AND (IFNULL(@brandPkId, 0) + IFNULL(@itemCategoryPkId, 0) + IFNULL(@itemGroupPkId, 0) = 0 OR EXISTS (
       SELECT 1 FROM SaleLine l JOIN RetailItem i ON i.PkId = l.ItemPkId
       WHERE l.DocumentPkId = h.DocumentPkId
         AND (IFNULL(@brandPkId, 0) = 0 OR i.BrandPkId = @brandPkId)
         AND (IFNULL(@itemCategoryPkId, 0) = 0 OR i.ItemCategoryPkId = @itemCategoryPkId)
         AND (IFNULL(@itemGroupPkId, 0) = 0 OR i.ItemGroupPkId = @itemGroupPkId)))
ORDER BY h.DocumentDate, h.BillNumber;
