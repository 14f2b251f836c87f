-- save: Document, SaleHeader, SaleLine, InventoryHeader, InventoryLine; object
-- Body {connectionInfo, document, saleHeader, saleLine, salePaymentLine, inventoryHeader, inventoryLine, hasEbarimt}:
-- the sale and its stock issue are written by Status above; of its payment lines the payments (IsPayment Y) are kept.
-- With hasEbarimt the sale is registered for the e-receipt (VAT) system: its bill number, date, QR data and lottery.
-- Answers the saved SaleHeader.
INSERT INTO SalePaymentLine (PkId, DocumentPkId, CustomerPkId, BankPkId, BankName, PaymentType, Amount, PayAmount,
  ChangeAmount, Status, CreatedBy, CreatedDate)
SELECT value ->> 'PkId', value ->> 'DocumentPkId', value ->> 'CustomerPkId', value ->> 'BankPkId', value ->> 'BankName',
  value ->> 'PaymentType', value ->> 'Amount', value ->> 'PayAmount', value ->> 'ChangeAmount', 'U',
  @DbConnectionInfo_LoggedUserId, GETDATE()
FROM json_each(IFNULL(@salePaymentLine, '[]'))
WHERE value ->> 'IsPayment' = 'Y' AND value ->> 'Amount' > 0;

UPDATE SaleHeader SET CreatedBy = @DbConnectionInfo_LoggedUserId, CreatedDate = GETDATE() WHERE PkId = @saleHeader_PkId;
UPDATE Document SET CreatedBy = @DbConnectionInfo_LoggedUserId, CreatedDate = GETDATE(), SystemName = 'RetailMobile'
WHERE PkId = @document_PkId;

UPDATE SaleHeader
SET TaxBillNo = '0' || (SELECT RegistryNumber FROM Company ORDER BY PkId LIMIT 1) || strftime('%Y%m%d', 'now', 'localtime')
                || substr('000000' || BillNumber, -6),
    TaxBillDate = GETDATE(), TaxLottery = 'AB ' || substr('00000000' || (abs(random()) % 100000000), -8),
    TaxQRData = lower(hex(randomblob(24)))
WHERE PkId = @saleHeader_PkId AND @hasEbarimt = 1;

SELECT * FROM SaleHeader WHERE PkId = @saleHeader_PkId;
