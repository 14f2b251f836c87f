-- list
-- Body {connectionInfo, documentDate}: the day's sales (the app numbers the next bill after the largest BillNumber).
SELECT * FROM SaleHeader WHERE date(DocumentDate) = date(@documentDate) ORDER BY BillNumber;
