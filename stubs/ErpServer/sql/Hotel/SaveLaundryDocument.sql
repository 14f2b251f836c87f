-- save: serviceDocument=ServiceDocument
-- Body {connectionInfo, document, serviceDocument, laundryLines}: a laundry document. The document is written (or
-- rewritten), the service header by its Status above, and the lines sent are the document's lines (a line left out was
-- deleted on the phone).
INSERT INTO Document (PkId, DocumentDate, DocumentDesc, DocumentType, Status, DocumentNumber, SystemName, CreatedBy, CreatedDate)
VALUES (@document_PkId, @document_DocumentDate, @document_DocumentDesc, @document_DocumentType, 'U', @document_DocumentNumber,
        @DbConnectionInfo_SystemName, @DbConnectionInfo_LoggedUserId, GETDATE())
ON CONFLICT (PkId) DO UPDATE SET DocumentDate = excluded.DocumentDate, DocumentDesc = excluded.DocumentDesc,
  DocumentNumber = excluded.DocumentNumber, ModifiedBy = @DbConnectionInfo_LoggedUserId, ModifiedDate = GETDATE();
DELETE FROM LaundryLine WHERE DocumentPkId = @document_PkId;
INSERT INTO LaundryLine (PkId, DocumentPkId, DocumentDate, DocumentType, DocumentNumber, DocumentDesc, HotelServicePkId,
  HotelServiceId, HotelServiceName, Price, Qty, Amount, Note, CheckInHeaderPkId, RoomPkId, Rate, AmountFc, DiscountPercent,
  DiscountAmount, BaseAmount, Status, CreatedBy, CreatedDate)
SELECT value ->> 'PkId', @document_PkId, value ->> 'DocumentDate', value ->> 'DocumentType', value ->> 'DocumentNumber',
       value ->> 'DocumentDesc', value ->> 'HotelServicePkId', value ->> 'HotelServiceId', value ->> 'HotelServiceName',
       value ->> 'Price', value ->> 'Qty', value ->> 'Amount', value ->> 'Note', value ->> 'CheckInHeaderPkId',
       value ->> 'RoomPkId', value ->> 'Rate', value ->> 'AmountFc', value ->> 'DiscountPercent', value ->> 'DiscountAmount',
       value ->> 'BaseAmount', 'U', @DbConnectionInfo_LoggedUserId, GETDATE()
FROM json_each(IFNULL(@laundryLines, '[]')) WHERE IFNULL(value ->> 'Status', '') <> 'D';
