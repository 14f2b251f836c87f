-- list
-- Body {connectionInfo, beginDate, endDate, locationPkId, hotelServicePkId, userPkId}: the room service sold in the days at a
-- location, of one service (0: any), one row a line.
SELECT l.* FROM ServiceLineView l
WHERE l.ServiceType = 'RoomService' AND date(l.DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@locationPkId, 0) = 0 OR l.LocationPkId = @locationPkId) AND (IFNULL(@hotelServicePkId, 0) = 0 OR l.HotelServicePkId = @hotelServicePkId)
ORDER BY l.DocumentDate, l.DocumentNumber, l.PkId;
