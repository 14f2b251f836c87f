-- dataset
-- Parameters beginDate, endDate, locationPkIds, hotelBlockPkIds, roomPkIds (comma lists, empty: all), userPkId: the rooms'
-- sales in the days by day of the month, by month and by week day (DayOrder: Monday first), Type Өрөөний дүн.
-- the rooms' sales are their nights in the days, each at its check-in's room amount a night
WITH RECURSIVE d (D) AS (SELECT date(@beginDate) UNION ALL SELECT date(D, '+1 day') FROM d WHERE D < date(@endDate)),
     n AS (SELECT d.D, c.PkId AS CheckInHeaderPkId, c.DocumentPkId, c.BookingDocumentPkId, r.PkId AS RoomPkId, r.Id AS RoomId,
                  r.HotelBlockPkId, r.HotelBlockName, r.HotelFloorPkId, r.HotelFloorName, r.RoomTypePkId, r.RoomTypeName,
                  round((c.RoomAmount + IFNULL(c.AddBedAmount, 0)) / MAX(c.DayQty, 1), 2) AS Amount
           FROM d JOIN CheckInHeader c ON d.D >= date(c.CheckInDate) AND d.D < date(c.CheckOutDate)
           JOIN RoomView r ON r.PkId = c.RoomPkId
           WHERE (IFNULL(@locationPkIds, '') = '' OR ',' || @locationPkIds || ',' LIKE '%,' || r.LocationPkId || ',%') AND (IFNULL(@hotelBlockPkIds, '') = '' OR ',' || @hotelBlockPkIds || ',' LIKE '%,' || r.HotelBlockPkId || ',%') AND (IFNULL(@roomPkIds, '') = '' OR ',' || @roomPkIds || ',' LIKE '%,' || r.PkId || ',%'))
SELECT 'Day' AS DataType, CAST(strftime('%d', D) AS INTEGER) AS Day, NULL AS Month, NULL AS WeekDay, NULL AS DayOrder,
       SUM(Amount) AS Amount, 'Өрөөний дүн' AS Type
FROM n GROUP BY D
UNION ALL
SELECT 'Month', NULL, CAST(strftime('%m', D) AS INTEGER), NULL, NULL, SUM(Amount), 'Өрөөний дүн' FROM n GROUP BY 3
UNION ALL
SELECT 'WeekDay', NULL, NULL, CASE strftime('%w', D) WHEN '0' THEN 'Ням' WHEN '1' THEN 'Даваа' WHEN '2' THEN 'Мягмар' WHEN '3' THEN 'Лхагва' WHEN '4' THEN 'Пүрэв' WHEN '5' THEN 'Баасан' ELSE 'Бямба' END, (CAST(strftime('%w', D) AS INTEGER) + 6) % 7 + 1, SUM(Amount), 'Өрөөний дүн' FROM n GROUP BY 5;
