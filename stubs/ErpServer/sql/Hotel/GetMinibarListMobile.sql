-- list
-- Body {connectionInfo, beginDate, endDate, roomPkId, userPkId}: the minibar documents of the days, of a room
-- (0: any) and made by a user (empty: anybody's), one row a document (ServiceDocumentListModel), the latest first.
SELECT l.DocumentPkId, l.DocumentNumber, l.DocumentDate, l.DocumentType, l.DocumentDesc, l.RoomPkId, l.RoomId, l.RoomName,
       l.RoomTypePkId, l.RoomTypeName, l.LocationPkId, l.LocationName, group_concat(l.ItemName, ', ') AS ItemName,
       group_concat(l.ItemName, ', ') AS HotelServiceName, SUM(l.Qty) AS Qty, SUM(l.Amount) AS Amount, l.CreatedBy, l.CreatedDate
FROM ServiceLineView l
WHERE l.ServiceType = 'MiniBar' AND date(l.DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@roomPkId, 0) = 0 OR l.RoomPkId = @roomPkId)
  AND (IFNULL(@userPkId, '') = '' OR l.CreatedBy = (SELECT Id FROM [User] WHERE PkId = @userPkId))
GROUP BY l.DocumentPkId
ORDER BY l.CreatedDate DESC, l.DocumentPkId DESC;
