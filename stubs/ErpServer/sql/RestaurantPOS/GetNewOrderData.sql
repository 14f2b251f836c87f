-- object
-- Body {DbConnectionInfo, CashierDocumentDate, CurrentUser}: OrderModel.DocumentNumber, the next bill number of the
-- cashier day ("0003"; the app saves it as the order's BillNumber too), deleted orders counted.
SELECT substr('0000' || (IFNULL(MAX(BillNumber), 0) + 1), -4) AS DocumentNumber
FROM (SELECT BillNumber, DocumentDate FROM OrderHeader UNION ALL SELECT BillNumber, DocumentDate FROM LogOrderHeader)
WHERE date(DocumentDate) = date(@CashierDocumentDate);
