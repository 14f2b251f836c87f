-- dataset
-- Parameters beginDate, endDate, locationPkIds (comma list, empty: all), userPkId: the ten rooms that sold most by amount
-- (DataType Amount) and by nights (DataType Qty) in the days, the best first.
-- the rooms' sales are their nights in the days, each at its check-in's room amount a night
WITH RECURSIVE d (D) AS (SELECT date(@beginDate) UNION ALL SELECT date(D, '+1 day') FROM d WHERE D < date(@endDate)),
     n AS (SELECT d.D, c.PkId AS CheckInHeaderPkId, c.DocumentPkId, c.BookingDocumentPkId, r.PkId AS RoomPkId, r.Id AS RoomId,
                  r.HotelBlockPkId, r.HotelBlockName, r.HotelFloorPkId, r.HotelFloorName, r.RoomTypePkId, r.RoomTypeName,
                  round((c.RoomAmount + IFNULL(c.AddBedAmount, 0)) / MAX(c.DayQty, 1), 2) AS Amount
           FROM d JOIN CheckInHeader c ON d.D >= date(c.CheckInDate) AND d.D < date(c.CheckOutDate)
           JOIN RoomView r ON r.PkId = c.RoomPkId
           WHERE (IFNULL(@locationPkIds, '') = '' OR ',' || @locationPkIds || ',' LIKE '%,' || r.LocationPkId || ',%'))
SELECT * FROM (SELECT 'Amount' AS DataType, RoomId AS Id, SUM(Amount) AS Amount, COUNT(*) AS Qty, 'Борлуулалт' AS Type
               FROM n GROUP BY RoomPkId ORDER BY 3 DESC, RoomId LIMIT 10)
UNION ALL
SELECT * FROM (SELECT 'Qty', RoomId, SUM(Amount), COUNT(*), 'Борлуулалт' FROM n GROUP BY RoomPkId ORDER BY 4 DESC, RoomId LIMIT 10);
