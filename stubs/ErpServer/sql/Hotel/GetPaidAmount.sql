-- object
-- Body {connectionInfo, checkInHeaderPkId, bookingDocumentPkId, roomPkId}: the check-in's bill to date (room, services,
-- taxes) less what was paid (Balance), and what was paid (PaidAmount).
SELECT round(TotalAmount - PaidAmount, 2) AS Balance, PaidAmount FROM CheckInBill WHERE CheckInHeaderPkId = @checkInHeaderPkId;
