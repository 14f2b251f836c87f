-- save: serviceDocument=ServiceDocument, inventoryHeader=InventoryHeader, inventoryLines=InventoryLine
-- Body {connectionInfo, document, serviceDocument, inventoryHeader, inventoryLines, minibarLines}: a minibar document and
-- its stock out of the room's warehouse. The document is written (or rewritten), the service and stock rows by their
-- Status above, and the minibar lines sent are the document's lines (a line left out was deleted on the phone).
INSERT INTO Document (PkId, DocumentDate, DocumentDesc, DocumentType, Status, DocumentNumber, SystemName, CreatedBy, CreatedDate)
VALUES (@document_PkId, @document_DocumentDate, @document_DocumentDesc, @document_DocumentType, 'U', @document_DocumentNumber,
        @DbConnectionInfo_SystemName, @DbConnectionInfo_LoggedUserId, GETDATE())
ON CONFLICT (PkId) DO UPDATE SET DocumentDate = excluded.DocumentDate, DocumentDesc = excluded.DocumentDesc,
  DocumentNumber = excluded.DocumentNumber, ModifiedBy = @DbConnectionInfo_LoggedUserId, ModifiedDate = GETDATE();
DELETE FROM MinibarLine WHERE DocumentPkId = @document_PkId;
INSERT INTO MinibarLine (PkId, DocumentPkId, DocumentDate, DocumentType, RoomPkId, CheckInHeaderPkId, ItemPkId, ItemId,
  ItemName, Price, Qty, Amount, Rate, AmountFc, DiscountPercent, DiscountAmount, BaseAmount, MeasurePkId, WarehousePkId,
  AccountPkId, CostAccountPkId, Status, CreatedBy, CreatedDate)
SELECT value ->> 'PkId', @document_PkId, value ->> 'DocumentDate', value ->> 'DocumentType', value ->> 'RoomPkId',
       value ->> 'CheckInHeaderPkId', value ->> 'ItemPkId', value ->> 'ItemId', value ->> 'ItemName', value ->> 'Price',
       value ->> 'Qty', value ->> 'Amount', value ->> 'Rate', value ->> 'AmountFc', value ->> 'DiscountPercent',
       value ->> 'DiscountAmount', value ->> 'BaseAmount', value ->> 'MeasurePkId', value ->> 'WarehousePkId',
       value ->> 'AccountPkId', value ->> 'CostAccountPkId', 'U', @DbConnectionInfo_LoggedUserId, GETDATE()
FROM json_each(IFNULL(@minibarLines, '[]')) WHERE IFNULL(value ->> 'Status', '') <> 'D';
