-- list
-- Body {connectionInfo, beginDate, endDate, roomPkId, itemPkId, userPkId}: the lines of minibar items in the days, of a room
-- and of one item (0: any), made by a user (empty: anybody's).
SELECT l.* FROM ServiceLineView l
WHERE l.ServiceType = 'MiniBar' AND date(l.DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@roomPkId, 0) = 0 OR l.RoomPkId = @roomPkId) AND (IFNULL(@itemPkId, 0) = 0 OR l.ItemPkId = @itemPkId)
  AND (IFNULL(@userPkId, '') = '' OR l.CreatedBy = (SELECT Id FROM [User] WHERE PkId = @userPkId))
ORDER BY l.RoomId, l.DocumentNumber, l.PkId;
