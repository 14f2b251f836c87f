-- dataset
-- Parameters BeginDate, EndDate, OrganizationPkId: the charts of the organization's invoices (cancelled ones left out).
-- Table: the amount by year (Type) and month (Id, Month), every year; Table1: the amount, and Table2: the count of the
-- unpaid invoices of those days, on time and overdue (Type Invoice, Invoice the state's name).
SELECT strftime('%Y', DocumentDate) AS Type, strftime('%m', DocumentDate) AS Id, CAST(strftime('%m', DocumentDate) AS INTEGER) AS Month,
       SUM(TotalAmount) AS Value
FROM InvoiceDocumentList
WHERE OrganizationPkId = @OrganizationPkId AND PaymentStatus <> 'C'
GROUP BY 1, 2 ORDER BY 1, 2;

SELECT 'Invoice' AS Type, CASE Overdue WHEN 'N' THEN 'Хугацаандаа байгаа' ELSE 'Хугацаа хэтэрсэн' END AS Invoice,
       Overdue AS Id, SUM(TotalAmount) AS Value
FROM InvoiceDocumentList
WHERE OrganizationPkId = @OrganizationPkId AND PaymentStatus = 'S' AND date(DocumentDate) BETWEEN date(@BeginDate) AND date(@EndDate)
GROUP BY Overdue ORDER BY Overdue;

SELECT 'Invoice' AS Type, CASE Overdue WHEN 'N' THEN 'Хугацаандаа байгаа' ELSE 'Хугацаа хэтэрсэн' END AS Invoice,
       Overdue AS Id, COUNT(*) AS Value
FROM InvoiceDocumentList
WHERE OrganizationPkId = @OrganizationPkId AND PaymentStatus = 'S' AND date(DocumentDate) BETWEEN date(@BeginDate) AND date(@EndDate)
GROUP BY Overdue ORDER BY Overdue;
