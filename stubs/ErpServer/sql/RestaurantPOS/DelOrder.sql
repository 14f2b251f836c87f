-- none
-- Body {DbConnectionInfo, CurrentUser, DocumentPkId}: the order moves to LogOrderHeader (ModifiedBy/ModifiedDate: who
-- deleted it and when) and leaves OrderHeader with its lines.
INSERT INTO LogOrderHeader (PkId, DocumentPkId, DocumentDate, DocumentNumber, DocumentType, DocumentDesc, BillNumber,
  RestaurantPkId, RestaurantName, POSPkId, TablePkId, TableId, TableName, HallPkId, HallName, WaiterPkId, WaiterId, GuestQty,
  OrderStatus, TotalAmount, TotalBaseAmount, TotalPayAmount, TotalAmountNonVat, VatAmount, CityTaxAmount,
  TotalDiscountAmount, TotalItemQty, TotalItemCount, CreatedBy, CreatedDate, ModifiedBy, ModifiedDate)
SELECT PkId, DocumentPkId, DocumentDate, DocumentNumber, DocumentType, DocumentDesc, BillNumber,
  RestaurantPkId, RestaurantName, POSPkId, TablePkId, TableId, TableName, HallPkId, HallName, WaiterPkId, WaiterId, GuestQty,
  OrderStatus, TotalAmount, TotalBaseAmount, TotalPayAmount, TotalAmountNonVat, VatAmount, CityTaxAmount,
  TotalDiscountAmount, TotalItemQty, TotalItemCount, CreatedBy, CreatedDate, @CurrentUser_Id, GETDATE()
FROM OrderHeader WHERE DocumentPkId = @DocumentPkId;
DELETE FROM OrderLine WHERE DocumentPkId = @DocumentPkId;
DELETE FROM OrderHeader WHERE DocumentPkId = @DocumentPkId;
