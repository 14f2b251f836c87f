-- dataset
-- Parameters BeginDate, EndDate, CustomerPkId, organizationRN: the received invoices of those days the organization paid.
SELECT * FROM ReceivedInvoiceDocumentList
WHERE ReceiverRegistryNumber = @organizationRN AND date(DocumentDate) BETWEEN date(@BeginDate) AND date(@EndDate)
  AND (IFNULL(@CustomerPkId, 0) = 0 OR CustomerRegistryNumber = (SELECT RegistryNumber FROM Customer WHERE PkId = @CustomerPkId))
  AND PaymentStatus = 'P'
ORDER BY DocumentDate DESC, DocumentPkId DESC;
