-- model: OrderHeader=object, OrderLines=list
-- Body {DbConnectionInfo, CurrentUser, DocumentPkId}: an order and its lines (OrderModel).
SELECT 'Захиалга олдсонгүй.' AS Error WHERE NOT EXISTS (SELECT 1 FROM OrderHeader WHERE DocumentPkId = @DocumentPkId);
SELECT * FROM OrderHeader WHERE DocumentPkId = @DocumentPkId;
SELECT * FROM OrderLine WHERE DocumentPkId = @DocumentPkId ORDER BY CreatedDate, PkId;
