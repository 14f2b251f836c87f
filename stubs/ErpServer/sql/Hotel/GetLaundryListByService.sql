-- list
-- Body {connectionInfo, beginDate, endDate, roomPkId, servicePkId, userPkId}: the lines of laundry services in the days, of a room
-- and of one service (0: any), made by a user (empty: anybody's).
SELECT l.* FROM ServiceLineView l
WHERE l.ServiceType = 'Laundry' AND date(l.DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@roomPkId, 0) = 0 OR l.RoomPkId = @roomPkId) AND (IFNULL(@servicePkId, 0) = 0 OR l.HotelServicePkId = @servicePkId)
  AND (IFNULL(@userPkId, '') = '' OR l.CreatedBy = (SELECT Id FROM [User] WHERE PkId = @userPkId))
ORDER BY l.RoomId, l.DocumentNumber, l.PkId;
