-- scalar
-- Body {connectionInfo, roomPkId, checkInHeaderPkId, checkInDate, checkOutDate}: what the check-in's guests paid so far.
SELECT IFNULL(SUM(Amount), 0) FROM PaymentHeader WHERE CheckInHeaderPkId = @checkInHeaderPkId AND IFNULL(Status, 'U') <> 'D';
