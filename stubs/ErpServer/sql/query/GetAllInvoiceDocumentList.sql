-- dataset
-- Parameters listType (IssuedInvoice: unpaid, IssuedInvoiceOverFlow: overdue, IssuedInvoicePaid, IssuedInvoiceCancelled), BeginDate, EndDate, CustomerPkId (0: all), OrganizationPkId: the home dashboard's issued invoices of one state.
SELECT * FROM InvoiceDocumentList
WHERE OrganizationPkId = @OrganizationPkId AND date(DocumentDate) BETWEEN date(@BeginDate) AND date(@EndDate)
  AND (IFNULL(@CustomerPkId, 0) = 0 OR CustomerPkId = @CustomerPkId)
  AND CASE @listType WHEN 'IssuedInvoice' THEN PaymentStatus = 'S' AND Overdue = 'N' WHEN 'IssuedInvoiceOverFlow' THEN Overdue = 'Y'
           WHEN 'IssuedInvoicePaid' THEN PaymentStatus = 'P' WHEN 'IssuedInvoiceCancelled' THEN PaymentStatus = 'C' ELSE 0 END
ORDER BY DocumentDate DESC, DocumentPkId DESC;
