-- dataset
-- Parameters documentDate, locationPkId (0: all), isCalculate, userPkId: the home page's figures of a day at a location,
-- one row each (HomeDashboardModel by DataType): RoomInfo (rooms, with guests that day, empty), BookingInfo (bookings
-- arriving that day, week, month), GuestInfo (guests in the house, arriving, leaving that day), ServiceInfo (minibar,
-- laundry and room service sold that day), TopService (the month's best seller of each, Type Minibar, Laundry,
-- RoomService), PaymentInfo (cash, bank and loan taken that day), TotalAmountInfo (the bills of the guests in the house).
WITH d (D) AS (SELECT date(@documentDate)),
     r AS (SELECT * FROM RoomView WHERE IFNULL(@locationPkId, 0) = 0 OR LocationPkId = @locationPkId),
     c AS (SELECT c.* FROM CheckInHeader c JOIN r ON r.PkId = c.CurrentRoomPkId WHERE c.IsActive = 'Y'),
     b AS (SELECT h.* FROM BookingHeader h JOIN r ON r.PkId = h.RoomPkId WHERE h.ApproveStatus IN ('A', 'N')),
     g AS (SELECT g.* FROM CheckInGuestLine g JOIN c ON g.DocumentPkId IN (c.DocumentPkId, c.BookingDocumentPkId)),
     s AS (SELECT l.* FROM ServiceLineView l JOIN r ON r.PkId = l.RoomPkId),
     p AS (SELECT p.* FROM PaymentHeader p JOIN r ON r.PkId = p.RoomPkId, d WHERE date(p.DocumentDate) = D AND IFNULL(p.Status, 'U') <> 'D'),
     t (Type, ServiceType) AS (VALUES ('Minibar', 'MiniBar'), ('Laundry', 'Laundry'), ('RoomService', 'RoomService'))
SELECT 'RoomInfo' AS DataType, (SELECT COUNT(*) FROM r) AS TotalRoomQty,
       (SELECT COUNT(DISTINCT CurrentRoomPkId) FROM c, d WHERE date(CheckInDate) <= D AND date(CheckOutDate) >= D) AS ActiveRoomQty,
       (SELECT COUNT(*) FROM r) - (SELECT COUNT(DISTINCT CurrentRoomPkId) FROM c, d WHERE date(CheckInDate) <= D AND date(CheckOutDate) >= D) AS EmptyRoomQty,
       0 AS BookingQtyToday, 0 AS BookingQtyThisWeek, 0 AS BookingQtyThisMonth, 0 AS TotalGuestQty, 0 AS CheckedInGuestQty,
       0 AS CheckedOutGuestQty, 0 AS MinibarAmount, 0 AS LaundryAmount, 0 AS RoomServiceAmount, 0 AS CashAmount,
       0 AS BankAmount, 0 AS LoanAmount, 0 AS TotalAmount, 0 AS RoomAmount, 0 AS ServiceAmount, NULL AS Id, NULL AS Name, NULL AS Type
UNION ALL
SELECT 'BookingInfo', 0, 0, 0,
       (SELECT COUNT(*) FROM b, d WHERE date(CheckInDate) = D),
       (SELECT COUNT(*) FROM b, d WHERE strftime('%Y-%W', CheckInDate) = strftime('%Y-%W', D)),
       (SELECT COUNT(*) FROM b, d WHERE strftime('%Y-%m', CheckInDate) = strftime('%Y-%m', D)),
       0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, NULL, NULL, NULL
UNION ALL
SELECT 'GuestInfo', 0, 0, 0, 0, 0, 0, (SELECT COUNT(*) FROM g WHERE IsActive = 'Y'),
       (SELECT COUNT(*) FROM g, d WHERE date(CheckInDate) = D), (SELECT COUNT(*) FROM g, d WHERE date(CheckOutDate) = D),
       0, 0, 0, 0, 0, 0, 0, 0, 0, NULL, NULL, NULL
UNION ALL
SELECT 'ServiceInfo', 0, 0, 0, 0, 0, 0, 0, 0, 0,
       (SELECT IFNULL(SUM(Amount), 0) FROM s, d WHERE ServiceType = 'MiniBar' AND date(DocumentDate) = D),
       (SELECT IFNULL(SUM(Amount), 0) FROM s, d WHERE ServiceType = 'Laundry' AND date(DocumentDate) = D),
       (SELECT IFNULL(SUM(Amount), 0) FROM s, d WHERE ServiceType = 'RoomService' AND date(DocumentDate) = D),
       0, 0, 0, 0, 0, 0, NULL, NULL, NULL
UNION ALL
SELECT 'TopService', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0,
       (SELECT ItemId FROM s, d WHERE s.ServiceType = t.ServiceType AND strftime('%Y-%m', DocumentDate) = strftime('%Y-%m', D)
        GROUP BY ItemId ORDER BY SUM(Amount) DESC LIMIT 1),
       (SELECT ItemName FROM s, d WHERE s.ServiceType = t.ServiceType AND strftime('%Y-%m', DocumentDate) = strftime('%Y-%m', D)
        GROUP BY ItemId ORDER BY SUM(Amount) DESC LIMIT 1), t.Type
FROM t
UNION ALL
SELECT 'PaymentInfo', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0,
       (SELECT IFNULL(SUM(Amount), 0) FROM p WHERE PaymentType = 'C'), (SELECT IFNULL(SUM(Amount), 0) FROM p WHERE PaymentType = 'B'),
       (SELECT IFNULL(SUM(Amount), 0) FROM p WHERE PaymentType = 'E'), 0, 0, 0, NULL, NULL, NULL
UNION ALL
SELECT 'TotalAmountInfo', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0,
       IFNULL(SUM(i.TotalAmount), 0), IFNULL(SUM(i.RoomAmount), 0), IFNULL(SUM(i.ServiceAmount), 0), NULL, NULL, NULL
FROM CheckInBill i JOIN c ON c.PkId = i.CheckInHeaderPkId;
