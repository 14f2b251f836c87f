-- dataset
-- Parameters beginDate, endDate, locationPkIds, hotelBlockPkIds, roomPkIds (comma lists, empty: all), userPkId: the share
-- of the rooms with guests (Count, in per cent) over the days: by day of the month, by month, by room type and by week
-- day (Monday first).
WITH RECURSIVE d (D) AS (SELECT date(@beginDate) UNION ALL SELECT date(D, '+1 day') FROM d WHERE D < date(@endDate)),
     r AS (SELECT * FROM RoomView WHERE (IFNULL(@locationPkIds, '') = '' OR ',' || @locationPkIds || ',' LIKE '%,' || LocationPkId || ',%') AND (IFNULL(@hotelBlockPkIds, '') = '' OR ',' || @hotelBlockPkIds || ',' LIKE '%,' || HotelBlockPkId || ',%')
           AND (IFNULL(@roomPkIds, '') = '' OR ',' || @roomPkIds || ',' LIKE '%,' || PkId || ',%')),
     u AS (SELECT d.D, r.PkId, r.RoomTypeName,
                  EXISTS (SELECT 1 FROM CheckInHeader c WHERE c.CurrentRoomPkId = r.PkId AND d.D >= date(c.CheckInDate)
                          AND d.D < date(c.CheckOutDate)) AS Used
           FROM d, r)
SELECT 'Day' AS DataType, CAST(strftime('%d', D) AS INTEGER) AS Day, NULL AS Month, NULL AS RoomType, NULL AS WeekDay,
       NULL AS DayOrder, CAST(round(100.0 * SUM(Used) / COUNT(*)) AS INTEGER) AS Count
FROM u GROUP BY D
UNION ALL
SELECT 'Month', NULL, CAST(strftime('%m', D) AS INTEGER), NULL, NULL, NULL, CAST(round(100.0 * SUM(Used) / COUNT(*)) AS INTEGER)
FROM u GROUP BY 3
UNION ALL
SELECT 'RoomType', NULL, NULL, RoomTypeName, NULL, NULL, CAST(round(100.0 * SUM(Used) / COUNT(*)) AS INTEGER) FROM u GROUP BY 4
UNION ALL
SELECT 'WeekDay', NULL, NULL, NULL, CASE strftime('%w', D) WHEN '0' THEN 'Ням' WHEN '1' THEN 'Даваа' WHEN '2' THEN 'Мягмар' WHEN '3' THEN 'Лхагва' WHEN '4' THEN 'Пүрэв' WHEN '5' THEN 'Баасан' ELSE 'Бямба' END, (CAST(strftime('%w', D) AS INTEGER) + 6) % 7 + 1,
       CAST(round(100.0 * SUM(Used) / COUNT(*)) AS INTEGER)
FROM u GROUP BY 6;
