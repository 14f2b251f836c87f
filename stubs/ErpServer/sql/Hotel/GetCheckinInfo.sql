-- model: List1=list, List2=list, List3=list
-- Body {connectionInfo, roomPkId}: the check-in in the room (List1), its guests (List2: the check-in's, or those it took
-- from its booking) and its services by type (List3, ServiceAmountLine).
SELECT * FROM CheckInHeader WHERE CurrentRoomPkId = @roomPkId AND IsActive = 'Y';
SELECT g.* FROM CheckInGuestLine g JOIN CheckInHeader c ON g.DocumentPkId IN (c.DocumentPkId, c.BookingDocumentPkId)
WHERE c.CurrentRoomPkId = @roomPkId AND c.IsActive = 'Y' ORDER BY g.PkId;
SELECT s.* FROM ServiceAmountLine s JOIN CheckInHeader c ON c.PkId = s.CheckInHeaderPkId
WHERE c.CurrentRoomPkId = @roomPkId AND c.IsActive = 'Y' ORDER BY s.PkId;
