-- list
-- Body {connectionInfo, checkInHeaderPkId, serviceType}: a check-in's lines of one service (MiniBar, RoomService, Laundry).
SELECT * FROM ServiceLineView
WHERE CheckInHeaderPkId = @checkInHeaderPkId AND ServiceType = @serviceType
ORDER BY DocumentDate, DocumentNumber, PkId;
