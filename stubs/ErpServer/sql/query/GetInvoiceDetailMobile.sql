-- dataset
-- Parameter DocumentPkId: the invoice's lines with its header (number, dates, customer, bank, employee).
SELECT d.DocumentPkId, d.DocumentNumber, d.DocumentDate, d.DueDate, d.DocumentType, d.CustomerPkId, d.CustomerId, d.CustomerName,
       d.BankName, d.BankAccountNumber, d.EmployeeName, d.PaymentStatus, d.TotalAmount, d.TotalQty, d.TotalVatAmount,
       l.ItemPkId, l.ItemId, l.ItemName, l.Qty, l.Price, l.PriceNonVat, l.Amount, l.PayAmount, l.VatAmount, l.HasVat
FROM InvoiceDocumentList d JOIN IssuedInvoiceLine l ON l.DocumentPkId = d.DocumentPkId
WHERE d.DocumentPkId = @DocumentPkId
ORDER BY l.PkId;
