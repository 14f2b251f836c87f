-- scalar
-- Body {DbConnectionInfo, DocumentPkId, DocumentType, CreatedBy}: the invoice as a one-page PDF, answered as the
-- DocumentModel {File} (the file's bytes): its number, dates, the seller's and the customer's registry numbers, the
-- total, VAT and quantity.
SELECT 'Нэхэмжлэх олдсонгүй.' AS Error WHERE NOT EXISTS (SELECT 1 FROM InvoiceDocumentList WHERE DocumentPkId = @DocumentPkId);
WITH Page (Text) AS (
       SELECT printf('BT /F1 12 Tf 50 800 Td (Invoice %s) Tj 0 -20 Td (Date %s  Due %s) Tj 0 -20 Td (Seller %s  Customer %s) Tj 0 -20 Td (Total %.2f  VAT %.2f  Qty %g) Tj ET',
                     DocumentNumber, substr(DocumentDate, 1, 10), substr(DueDate, 1, 10), RegistryNumber, CustomerRegistryNumber,
                     TotalAmount, VatAmount, TotalQty)
       FROM InvoiceDocumentList WHERE DocumentPkId = @DocumentPkId),
     Pdf (Hex) AS (
       SELECT hex('%PDF-1.4' || char(10) || '1 0 obj <</Type /Catalog /Pages 2 0 R>> endobj' || char(10) ||
                  '2 0 obj <</Type /Pages /Kids [3 0 R] /Count 1>> endobj' || char(10) ||
                  '3 0 obj <</Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources <</Font <</F1 5 0 R>>>>>> endobj' || char(10) ||
                  '4 0 obj <</Length ' || length(Text) || '>>' || char(10) || 'stream' || char(10) || Text || char(10) || 'endstream endobj' || char(10) ||
                  '5 0 obj <</Type /Font /Subtype /Type1 /BaseFont /Helvetica>> endobj' || char(10) ||
                  'trailer <</Root 1 0 R>>' || char(10) || '%%EOF' || char(10))
       FROM Page),
     Byte (I, B) AS (
       SELECT 1, NULL
       UNION ALL
       SELECT I + 2, (instr('0123456789ABCDEF', substr(Hex, I, 1)) - 1) * 16 + instr('0123456789ABCDEF', substr(Hex, I + 1, 1)) - 1
       FROM Byte, Pdf WHERE I <= length(Hex))
SELECT json_object('File', json((SELECT json_group_array(B) FROM (SELECT B FROM Byte WHERE B IS NOT NULL ORDER BY I))));
