-- dataset
-- Parameters listType (ReceivedInvoice: new, ReceivedInvoiceOverFlow: overdue, ReceivedInvoicePaid, ReceivedInvoiceCancelled), BeginDate, EndDate, CustomerPkId, organizationRN: the home dashboard's received invoices of one state.
SELECT * FROM ReceivedInvoiceDocumentList
WHERE ReceiverRegistryNumber = @organizationRN AND date(DocumentDate) BETWEEN date(@BeginDate) AND date(@EndDate)
  AND (IFNULL(@CustomerPkId, 0) = 0 OR CustomerRegistryNumber = (SELECT RegistryNumber FROM Customer WHERE PkId = @CustomerPkId))
  AND CASE @listType WHEN 'ReceivedInvoice' THEN PaymentStatus = 'S' AND Overdue = 'N' WHEN 'ReceivedInvoiceOverFlow' THEN Overdue = 'Y'
           WHEN 'ReceivedInvoicePaid' THEN PaymentStatus = 'P' WHEN 'ReceivedInvoiceCancelled' THEN PaymentStatus = 'C' ELSE 0 END
ORDER BY DocumentDate DESC, DocumentPkId DESC;
