-- dataset
-- Parameters beginDate, endDate (a month), locationPkId (0: all), pageNumber, userPkId: the reception's month grid, ten
-- rooms a page (Table: RoomId and Day1..Day31, each "#colour/what": red a guest in the room that night, orange a booking
-- waiting, empty free) and the number of pages (Table1, a fraction when the last page is not full).
WITH RECURSIVE n (n, D) AS (SELECT 1, date(@beginDate) UNION ALL SELECT n + 1, date(D, '+1 day') FROM n WHERE D < date(@endDate)),
     r AS (SELECT * FROM RoomView WHERE IFNULL(@locationPkId, 0) = 0 OR LocationPkId = @locationPkId
           ORDER BY Id LIMIT 10 OFFSET (MAX(IFNULL(@pageNumber, 1), 1) - 1) * 10),
     m AS (SELECT r.Id AS RoomId, n.n,
                  COALESCE((SELECT '#E53935/' || c.DocumentNumber FROM CheckInHeader c WHERE c.CurrentRoomPkId = r.PkId
                              AND n.D >= date(c.CheckInDate) AND n.D < date(c.CheckOutDate) LIMIT 1),
                           (SELECT '#FB8C00/' || b.DocumentNumber FROM BookingHeader b WHERE b.RoomPkId = r.PkId
                              AND b.ApproveStatus IN ('A', 'N') AND n.D >= date(b.CheckInDate) AND n.D < date(b.CheckOutDate)
                              AND NOT EXISTS (SELECT 1 FROM CheckInHeader i WHERE i.BookingDocumentPkId = b.DocumentPkId) LIMIT 1)) AS Mark
           FROM r, n)
SELECT RoomId,
       MAX(CASE WHEN n = 1 THEN Mark END) AS Day1,
       MAX(CASE WHEN n = 2 THEN Mark END) AS Day2,
       MAX(CASE WHEN n = 3 THEN Mark END) AS Day3,
       MAX(CASE WHEN n = 4 THEN Mark END) AS Day4,
       MAX(CASE WHEN n = 5 THEN Mark END) AS Day5,
       MAX(CASE WHEN n = 6 THEN Mark END) AS Day6,
       MAX(CASE WHEN n = 7 THEN Mark END) AS Day7,
       MAX(CASE WHEN n = 8 THEN Mark END) AS Day8,
       MAX(CASE WHEN n = 9 THEN Mark END) AS Day9,
       MAX(CASE WHEN n = 10 THEN Mark END) AS Day10,
       MAX(CASE WHEN n = 11 THEN Mark END) AS Day11,
       MAX(CASE WHEN n = 12 THEN Mark END) AS Day12,
       MAX(CASE WHEN n = 13 THEN Mark END) AS Day13,
       MAX(CASE WHEN n = 14 THEN Mark END) AS Day14,
       MAX(CASE WHEN n = 15 THEN Mark END) AS Day15,
       MAX(CASE WHEN n = 16 THEN Mark END) AS Day16,
       MAX(CASE WHEN n = 17 THEN Mark END) AS Day17,
       MAX(CASE WHEN n = 18 THEN Mark END) AS Day18,
       MAX(CASE WHEN n = 19 THEN Mark END) AS Day19,
       MAX(CASE WHEN n = 20 THEN Mark END) AS Day20,
       MAX(CASE WHEN n = 21 THEN Mark END) AS Day21,
       MAX(CASE WHEN n = 22 THEN Mark END) AS Day22,
       MAX(CASE WHEN n = 23 THEN Mark END) AS Day23,
       MAX(CASE WHEN n = 24 THEN Mark END) AS Day24,
       MAX(CASE WHEN n = 25 THEN Mark END) AS Day25,
       MAX(CASE WHEN n = 26 THEN Mark END) AS Day26,
       MAX(CASE WHEN n = 27 THEN Mark END) AS Day27,
       MAX(CASE WHEN n = 28 THEN Mark END) AS Day28,
       MAX(CASE WHEN n = 29 THEN Mark END) AS Day29,
       MAX(CASE WHEN n = 30 THEN Mark END) AS Day30,
       MAX(CASE WHEN n = 31 THEN Mark END) AS Day31
FROM m GROUP BY RoomId ORDER BY RoomId;
SELECT COUNT(*) / 10.0 FROM RoomView WHERE IFNULL(@locationPkId, 0) = 0 OR LocationPkId = @locationPkId;
