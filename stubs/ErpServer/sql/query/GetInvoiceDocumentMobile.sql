-- dataset
-- Parameters Type (the document type), BeginDate, EndDate, CustomerPkId (0: all), OrganizationPkId, PaymentStatus (ALL: any): the organization's invoices of those days in that payment state.
SELECT * FROM InvoiceDocumentList
WHERE OrganizationPkId = @OrganizationPkId AND date(DocumentDate) BETWEEN date(@BeginDate) AND date(@EndDate)
  AND (IFNULL(@CustomerPkId, 0) = 0 OR CustomerPkId = @CustomerPkId)
  AND DocumentType = IFNULL(@Type, DocumentType) AND (IFNULL(@PaymentStatus, 'ALL') = 'ALL' OR PaymentStatus = @PaymentStatus)
ORDER BY DocumentDate DESC, DocumentPkId DESC;
