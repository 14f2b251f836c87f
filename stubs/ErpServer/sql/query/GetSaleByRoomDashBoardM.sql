-- dataset
-- Parameters beginDate, endDate, locationPkIds, hotelBlockPkIds, hotelFloorPkIds, roomTypePkIds, roomPkIds (comma lists,
-- empty: all), userPkId: the rooms' sales in the days by room, block, floor and room type (Type Өрөөний дүн).
-- the rooms' sales are their nights in the days, each at its check-in's room amount a night
WITH RECURSIVE d (D) AS (SELECT date(@beginDate) UNION ALL SELECT date(D, '+1 day') FROM d WHERE D < date(@endDate)),
     n AS (SELECT d.D, c.PkId AS CheckInHeaderPkId, c.DocumentPkId, c.BookingDocumentPkId, r.PkId AS RoomPkId, r.Id AS RoomId,
                  r.HotelBlockPkId, r.HotelBlockName, r.HotelFloorPkId, r.HotelFloorName, r.RoomTypePkId, r.RoomTypeName,
                  round((c.RoomAmount + IFNULL(c.AddBedAmount, 0)) / MAX(c.DayQty, 1), 2) AS Amount
           FROM d JOIN CheckInHeader c ON d.D >= date(c.CheckInDate) AND d.D < date(c.CheckOutDate)
           JOIN RoomView r ON r.PkId = c.RoomPkId
           WHERE (IFNULL(@locationPkIds, '') = '' OR ',' || @locationPkIds || ',' LIKE '%,' || r.LocationPkId || ',%') AND (IFNULL(@hotelBlockPkIds, '') = '' OR ',' || @hotelBlockPkIds || ',' LIKE '%,' || r.HotelBlockPkId || ',%') AND (IFNULL(@hotelFloorPkIds, '') = '' OR ',' || @hotelFloorPkIds || ',' LIKE '%,' || r.HotelFloorPkId || ',%') AND (IFNULL(@roomTypePkIds, '') = '' OR ',' || @roomTypePkIds || ',' LIKE '%,' || r.RoomTypePkId || ',%') AND (IFNULL(@roomPkIds, '') = '' OR ',' || @roomPkIds || ',' LIKE '%,' || r.PkId || ',%'))
SELECT 'Room' AS DataType, RoomId AS Id, SUM(Amount) AS Amount, 'Өрөөний дүн' AS Type FROM n GROUP BY RoomPkId
UNION ALL
SELECT 'Block', HotelBlockName, SUM(Amount), 'Өрөөний дүн' FROM n GROUP BY HotelBlockPkId
UNION ALL
SELECT 'Floor', HotelFloorName, SUM(Amount), 'Өрөөний дүн' FROM n GROUP BY HotelFloorPkId
UNION ALL
SELECT 'RoomType', RoomTypeName, SUM(Amount), 'Өрөөний дүн' FROM n GROUP BY RoomTypePkId;
