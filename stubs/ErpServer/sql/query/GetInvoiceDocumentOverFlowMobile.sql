-- dataset
-- Parameters BeginDate, EndDate, CustomerPkId (0: all), OrganizationPkId: the organization's invoices of those days unpaid past their due date.
SELECT * FROM InvoiceDocumentList
WHERE OrganizationPkId = @OrganizationPkId AND date(DocumentDate) BETWEEN date(@BeginDate) AND date(@EndDate)
  AND (IFNULL(@CustomerPkId, 0) = 0 OR CustomerPkId = @CustomerPkId)
  AND Overdue = 'Y'
ORDER BY DocumentDate DESC, DocumentPkId DESC;
