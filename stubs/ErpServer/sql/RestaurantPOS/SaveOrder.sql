-- save: OrderHeader, SaleDeletedLine
-- Body {DbConnectionInfo, CurrentUser, OrderHeader (the SaleHeader), SaleLine, SaleDeletedLine}: the header and the
-- deleted-line log are written by Status above; the SaleLines are the order's OrderLine rows (A insert, M replace,
-- D delete, U as they are). Then the kitchen gets what changed: a ticket in PrintLog, and PrintedQty follows Qty.
UPDATE OrderHeader
SET RestaurantName = @OrderHeader_StoreName, CreatedBy = IFNULL(CreatedBy, @CurrentUser_Id),
  CreatedDate = IFNULL(CreatedDate, GETDATE()), ModifiedBy = @CurrentUser_Id,
  -- to the millisecond: an order changed after a client read it must look newer (CheckOrder)
  ModifiedDate = strftime('%Y-%m-%dT%H:%M:%f', 'now', 'localtime')
WHERE PkId = @OrderHeader_PkId;

DELETE FROM OrderLine
WHERE PkId IN (SELECT value ->> 'PkId' FROM json_each(IFNULL(@SaleLine, '[]')) WHERE value ->> 'Status' = 'D');

INSERT OR REPLACE INTO OrderLine (PkId, DocumentPkId, DocumentDate, ItemPkId, ItemId, ItemName, ItemPrintName, ItemNote,
  Measure, Qty, FreeQty, PrintedQty, BasePrice, BasePriceNonVat, Price, DiscountPercent, DiscountAmount, ItemDiscount,
  BaseAmount, Amount, AmountNonVat, AmountVat, PayAmount, VatAmount, CityTaxAmount, HasVat, HasCityTax, IsUseDiscount,
  IsPrintToKitchen, PrinterPkId, KitchenPkId, ItemTypes, CookerItemStatus, IsTime, IsTimeEnd, HasBonus, UseBonus,
  FeeItemPercent, TicketId, ParentPkId, ModifierPkId, GuestId, Status, CreatedBy, CreatedDate, ModifiedBy, ModifiedDate)
SELECT value ->> 'PkId', value ->> 'DocumentPkId', value ->> 'DocumentDate', value ->> 'ItemPkId', value ->> 'ItemId',
  value ->> 'ItemName', value ->> 'ItemPrintName', value ->> 'ItemNote', value ->> 'Measure', value ->> 'Qty',
  value ->> 'FreeQty', value ->> 'PrintedQty', value ->> 'BasePrice', value ->> 'BasePriceNonVat', value ->> 'Price',
  value ->> 'DiscountPercent', value ->> 'DiscountAmount', value ->> 'ItemDiscount', value ->> 'BaseAmount',
  value ->> 'Amount', value ->> 'AmountNonVat', value ->> 'AmountVat', value ->> 'PayAmount', value ->> 'VatAmount',
  value ->> 'CityTaxAmount', value ->> 'HasVat', value ->> 'HasCityTax', value ->> 'IsUseDiscount',
  value ->> 'IsPrintToKitchen', value ->> 'PrinterPkId', value ->> 'KitchenPkId', value ->> 'ItemTypes',
  value ->> 'CookerItemStatus', value ->> 'IsTime', value ->> 'IsTimeEnd', value ->> 'HasBonus', value ->> 'UseBonus',
  value ->> 'FeeItemPercent', value ->> 'TicketId', value ->> 'ParentPkId', value ->> 'ModifierPkId', value ->> 'GuestId',
  'U', IFNULL(value ->> 'CreatedBy', @CurrentUser_Id), IFNULL(value ->> 'CreatedDate', GETDATE()), @CurrentUser_Id, GETDATE()
FROM json_each(IFNULL(@SaleLine, '[]')) WHERE value ->> 'Status' IN ('A', 'M');

INSERT INTO PrintLog (DocumentPkId, PrinterPkId, Title, ItemName, Qty, CreatedBy, CreatedDate)
SELECT l.DocumentPkId, l.PrinterPkId, p.Name, l.ItemPrintName, l.Qty - IFNULL(l.PrintedQty, 0), @CurrentUser_Id, GETDATE()
FROM OrderLine l LEFT JOIN Printer p ON p.PkId = l.PrinterPkId
WHERE l.DocumentPkId = @OrderHeader_DocumentPkId AND l.IsPrintToKitchen = 'Y' AND l.Qty <> IFNULL(l.PrintedQty, 0);
UPDATE OrderLine SET PrintedQty = Qty
WHERE DocumentPkId = @OrderHeader_DocumentPkId AND IsPrintToKitchen = 'Y' AND Qty <> IFNULL(PrintedQty, 0);
