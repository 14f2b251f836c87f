-- list
-- Body {connectionInfo, beginDate, endDate, roomPkId, userPkId}: the housekeeping changes begun in the days, of a room and
-- by a user (0: any), HouseKeepingInfoModel rows.
SELECT r.Id AS RoomId, k.Name AS CurrentHouseKeepingStatus, i.BeginDate, i.EndDate, u.Name AS ModifiedBy
FROM HouseKeepingStatusInfo i
JOIN Room r ON r.PkId = i.RoomPkId
JOIN HouseKeepingStatus k ON k.PkId = i.CurrentHouseKeepingStatusPkId
LEFT JOIN [User] u ON u.PkId = i.UserPkId
WHERE date(i.BeginDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@roomPkId, 0) = 0 OR i.RoomPkId = @roomPkId) AND (IFNULL(@userPkId, 0) = 0 OR i.UserPkId = @userPkId)
ORDER BY r.Id, i.BeginDate;
