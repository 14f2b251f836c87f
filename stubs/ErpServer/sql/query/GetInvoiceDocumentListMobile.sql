-- dataset
-- Parameters BeginDate, EndDate, CustomerPkId (0: all), OrganizationPkId: the organization's unpaid invoices of those days not yet overdue.
SELECT * FROM InvoiceDocumentList
WHERE OrganizationPkId = @OrganizationPkId AND date(DocumentDate) BETWEEN date(@BeginDate) AND date(@EndDate)
  AND (IFNULL(@CustomerPkId, 0) = 0 OR CustomerPkId = @CustomerPkId)
  AND PaymentStatus = 'S' AND Overdue = 'N'
ORDER BY DocumentDate DESC, DocumentPkId DESC;
