-- none
-- Body {DbConnectionInfo, OrganizationPkId, BeginDate, EndDate, CustomerPkId}: e-mails the customer the organization's
-- unpaid invoices of those days (kept in InvoiceSendLog: there is no mail server).
SELECT 'Харилцагчийн имэйл хаяг бүртгэлгүй байна.' AS Error
WHERE IFNULL((SELECT Email FROM Customer WHERE PkId = @CustomerPkId), '') = '';
INSERT INTO InvoiceSendLog (OrganizationPkId, CustomerPkId, Email, DocumentPkId, DocumentNumber, CreatedDate)
SELECT h.OrganizationPkId, h.CustomerPkId, c.Email, h.DocumentPkId, h.DocumentNumber, GETDATE()
FROM IssuedInvoiceHeader h JOIN Customer c ON c.PkId = h.CustomerPkId
WHERE h.OrganizationPkId = @OrganizationPkId AND h.CustomerPkId = @CustomerPkId AND h.PaymentStatus = 'S'
  AND date(h.DocumentDate) BETWEEN date(@BeginDate) AND date(@EndDate);
