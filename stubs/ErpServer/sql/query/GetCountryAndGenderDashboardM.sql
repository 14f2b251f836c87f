-- dataset
-- Parameters beginDate, endDate, locationPkIds, hotelBlockPkIds, hotelFloorPkIds, roomPkIds (comma lists, empty: all),
-- userPkId: of the guests in the house in the days, the rooms' sales by the country of each check-in's first guest
-- (SaleByCountries), the guests by country (GuestByCountries) and by gender (Gender).
-- the rooms' sales are their nights in the days, each at its check-in's room amount a night
WITH RECURSIVE d (D) AS (SELECT date(@beginDate) UNION ALL SELECT date(D, '+1 day') FROM d WHERE D < date(@endDate)),
     n AS (SELECT d.D, c.PkId AS CheckInHeaderPkId, c.DocumentPkId, c.BookingDocumentPkId, r.PkId AS RoomPkId, r.Id AS RoomId,
                  r.HotelBlockPkId, r.HotelBlockName, r.HotelFloorPkId, r.HotelFloorName, r.RoomTypePkId, r.RoomTypeName,
                  round((c.RoomAmount + IFNULL(c.AddBedAmount, 0)) / MAX(c.DayQty, 1), 2) AS Amount
           FROM d JOIN CheckInHeader c ON d.D >= date(c.CheckInDate) AND d.D < date(c.CheckOutDate)
           JOIN RoomView r ON r.PkId = c.RoomPkId
           WHERE (IFNULL(@locationPkIds, '') = '' OR ',' || @locationPkIds || ',' LIKE '%,' || r.LocationPkId || ',%') AND (IFNULL(@hotelBlockPkIds, '') = '' OR ',' || @hotelBlockPkIds || ',' LIKE '%,' || r.HotelBlockPkId || ',%') AND (IFNULL(@hotelFloorPkIds, '') = '' OR ',' || @hotelFloorPkIds || ',' LIKE '%,' || r.HotelFloorPkId || ',%') AND (IFNULL(@roomPkIds, '') = '' OR ',' || @roomPkIds || ',' LIKE '%,' || r.PkId || ',%')),
     c AS (SELECT CheckInHeaderPkId, DocumentPkId, BookingDocumentPkId, SUM(Amount) AS Amount FROM n GROUP BY CheckInHeaderPkId),
     g AS (SELECT g.*, c.CheckInHeaderPkId FROM CheckInGuestLine g JOIN c ON g.DocumentPkId IN (c.DocumentPkId, c.BookingDocumentPkId))
SELECT 'SaleByCountries' AS DataType, k.Name AS CountryName, SUM(c.Amount) AS Amount, NULL AS Qty, NULL AS Gender
FROM c JOIN CheckInGuestLine f ON f.PkId = (SELECT MIN(PkId) FROM g WHERE g.CheckInHeaderPkId = c.CheckInHeaderPkId)
LEFT JOIN GuestCountry k ON k.Id = f.CountryId GROUP BY k.Name
UNION ALL
SELECT 'GuestByCountries', k.Name, NULL, COUNT(*), NULL FROM g LEFT JOIN GuestCountry k ON k.Id = g.CountryId GROUP BY k.Name
UNION ALL
SELECT 'Gender', NULL, NULL, COUNT(*), CASE g.Gender WHEN 'F' THEN 'Эмэгтэй' ELSE 'Эрэгтэй' END FROM g GROUP BY 5;
