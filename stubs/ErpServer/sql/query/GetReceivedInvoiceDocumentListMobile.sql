-- dataset
-- Parameters BeginDate, EndDate, CustomerPkId (0: all; the sender of that customer's registry number), organizationRN: the new invoices of those days sent to the organization of that registry number, unpaid and not yet overdue.
SELECT * FROM ReceivedInvoiceDocumentList
WHERE ReceiverRegistryNumber = @organizationRN AND date(DocumentDate) BETWEEN date(@BeginDate) AND date(@EndDate)
  AND (IFNULL(@CustomerPkId, 0) = 0 OR CustomerRegistryNumber = (SELECT RegistryNumber FROM Customer WHERE PkId = @CustomerPkId))
  AND PaymentStatus = 'S' AND Overdue = 'N'
ORDER BY DocumentDate DESC, DocumentPkId DESC;
