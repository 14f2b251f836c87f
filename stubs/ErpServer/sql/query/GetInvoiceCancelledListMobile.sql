-- dataset
-- Parameters BeginDate, EndDate, CustomerPkId (0: all), OrganizationPkId: the organization's cancelled invoices of those days.
SELECT * FROM InvoiceDocumentList
WHERE OrganizationPkId = @OrganizationPkId AND date(DocumentDate) BETWEEN date(@BeginDate) AND date(@EndDate)
  AND (IFNULL(@CustomerPkId, 0) = 0 OR CustomerPkId = @CustomerPkId)
  AND PaymentStatus = 'C'
ORDER BY DocumentDate DESC, DocumentPkId DESC;
