-- list
-- Body {connectionInfo, checkInBeginDate, checkInEndDate, checkOutBeginDate, checkOutEndDate, roomPkIds, ...,
-- approveStatus "A, N", userPkId}: the bookings of the statuses that arrive and leave in the days, of the rooms given
-- (none: any), not yet checked in (BookingDocumentListModel rows; the guest is the first of the booking).
SELECT h.PkId, h.DocumentPkId, h.DocumentNumber, h.DocumentDate, h.DocumentType, h.DocumentDesc, h.CustomerPkId,
       c.Name AS CustomerName, g.Name AS GuestName, g.ParentName, g.Gender, g.RegisterNumber, g.PhoneNumber AS GuestPhoneNumber,
       g.CountryId, h.RoomTypePkId, t.Name AS RoomTypeName, h.RoomPkId, r.Id AS RoomId, h.CheckInDate, h.CheckOutDate,
       h.DayQty, h.GuestQty, h.BedQty, h.RoomAmount, h.TotalAmount, h.ApproveStatus, 'N' AS Type, d.CreatedBy, d.CreatedDate
FROM BookingHeader h
JOIN Document d ON d.PkId = h.DocumentPkId
LEFT JOIN FinanceCustomerView c ON c.PkId = h.CustomerPkId
LEFT JOIN RoomType t ON t.PkId = h.RoomTypePkId
LEFT JOIN Room r ON r.PkId = h.RoomPkId
LEFT JOIN BookingLine g ON g.PkId = (SELECT MIN(PkId) FROM BookingLine WHERE DocumentPkId = h.DocumentPkId)
WHERE date(h.CheckInDate) BETWEEN date(@checkInBeginDate) AND date(@checkInEndDate)
  AND date(h.CheckOutDate) BETWEEN date(@checkOutBeginDate) AND date(@checkOutEndDate)
  AND (IFNULL(@roomPkIds, '') = '' OR ',' || @roomPkIds || ',' LIKE '%,' || h.RoomPkId || ',%')
  AND ',' || replace(@approveStatus, ' ', '') || ',' LIKE '%,' || h.ApproveStatus || ',%'
  AND NOT EXISTS (SELECT 1 FROM CheckInHeader i WHERE i.BookingDocumentPkId = h.DocumentPkId)
ORDER BY h.CheckInDate, h.DocumentNumber;
