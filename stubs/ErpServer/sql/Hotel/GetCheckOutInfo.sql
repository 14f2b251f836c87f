-- dataset
-- Body {connectionInfo, roomPkId, hasHalfRoomPrice, isCalc, isExpense, voucherLines, ...}: the check-in in the room
-- (Table), its guests (Table1) and vouchers (Table2). With isCalc Y its amounts are worked out anew: the room, the half
-- day when hasHalfRoomPrice is Y, the services to date, VAT in the amount and the city tax on the net amount on top;
-- else they are the check-in's own.
WITH c AS (SELECT * FROM CheckInHeader WHERE CurrentRoomPkId = @roomPkId AND IsActive = 'Y'),
     t AS (SELECT (SELECT CAST(Value AS REAL) FROM Configuration WHERE Id = 'VatPercent' AND SystemName = 'HotelMobile') AS Vat,
                  (SELECT CAST(Value AS REAL) FROM Configuration WHERE Id = 'CityTaxPercent' AND SystemName = 'HotelMobile') AS City),
     a AS (SELECT c.PkId, CASE WHEN @hasHalfRoomPrice = 'Y' THEN r.HalfRoomPrice ELSE 0 END AS Half,
                  IFNULL((SELECT SUM(TotalAmount) FROM ServiceAmountLine WHERE CheckInHeaderPkId = c.PkId), 0) AS Service,
                  c.RoomAmount + IFNULL(c.AddBedAmount, 0) AS Room
           FROM c JOIN Room r ON r.PkId = c.CurrentRoomPkId),
     v AS (SELECT a.*, round((a.Room + a.Half + a.Service) * t.Vat / (100 + t.Vat), 2) AS VatAmount FROM a, t)
SELECT c.PkId, c.DocumentPkId, c.DocumentNumber, c.DocumentDate, c.DocumentType, c.ReceiptionPkId, c.BookingDocumentPkId,
       c.CustomerPkId, c.RoomTypePkId, c.RoomPkId, c.CurrentRoomPkId, c.CheckInDate, c.CheckOutDate, c.CheckInTime,
       c.CheckOutTime, c.PricePolicePkId, c.GuestQty, c.ChildQty, c.BedQty, c.DayQty, c.RoomAmount, c.AddBedAmount,
       c.DiscountType, c.IsActive, c.IsExpense, c.ServiceChargeAmount, c.RoomServiceChargeAmount,
       CASE WHEN @isCalc = 'Y' THEN @hasHalfRoomPrice ELSE c.HasHalfRoomPrice END AS HasHalfRoomPrice,
       CASE WHEN @isCalc = 'Y' THEN v.Half ELSE c.HalfRoomAmount END AS HalfRoomAmount,
       CASE WHEN @isCalc = 'Y' THEN v.Service ELSE c.ServiceAmount END AS ServiceAmount,
       CASE WHEN @isCalc = 'Y' THEN v.VatAmount ELSE c.VatAmount END AS VatAmount,
       CASE WHEN @isCalc = 'Y' THEN round((v.Room + v.Half + v.Service - v.VatAmount) * t.City / 100.0, 2) ELSE c.CityTaxAmount END AS CityTaxAmount,
       CASE WHEN @isCalc = 'Y' THEN v.Room + v.Half + v.Service + round((v.Room + v.Half + v.Service - v.VatAmount) * t.City / 100.0, 2)
            ELSE c.TotalAmount END AS TotalAmount
FROM c JOIN v ON v.PkId = c.PkId, t;
SELECT g.* FROM CheckInGuestLine g JOIN CheckInHeader c ON g.DocumentPkId IN (c.DocumentPkId, c.BookingDocumentPkId)
WHERE c.CurrentRoomPkId = @roomPkId AND c.IsActive = 'Y' ORDER BY g.PkId;
SELECT s.* FROM SaleVoucherLine s JOIN CheckInHeader c ON c.PkId = s.CheckInHeaderPkId
WHERE c.CurrentRoomPkId = @roomPkId AND c.IsActive = 'Y';
