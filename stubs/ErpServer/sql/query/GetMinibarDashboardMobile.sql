-- dataset
-- Parameters beginDate, endDate, locationPkIds, roomPkIds (comma lists, empty: all), userPkId: the minibar items sold in the
-- days by item (Table: ItemName, Amount, Type), by month (Table1: Month, Amount) and by room type (Table2: Id, Name, Amount).
SELECT ItemName, SUM(Qty) AS Qty, SUM(Amount) AS Amount, 'Борлуулалт' AS Type FROM ServiceLineView
WHERE ServiceType = 'MiniBar' AND date(DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@locationPkIds, '') = '' OR ',' || @locationPkIds || ',' LIKE '%,' || LocationPkId || ',%') AND (IFNULL(@roomPkIds, '') = '' OR ',' || @roomPkIds || ',' LIKE '%,' || RoomPkId || ',%')
GROUP BY ItemPkId, HotelServicePkId, ItemName ORDER BY SUM(Amount) DESC;
SELECT CAST(strftime('%m', DocumentDate) AS INTEGER) AS Month, SUM(Amount) AS Amount, 'Борлуулалт' AS Type FROM ServiceLineView
WHERE ServiceType = 'MiniBar' AND date(DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@locationPkIds, '') = '' OR ',' || @locationPkIds || ',' LIKE '%,' || LocationPkId || ',%') AND (IFNULL(@roomPkIds, '') = '' OR ',' || @roomPkIds || ',' LIKE '%,' || RoomPkId || ',%')
GROUP BY 1 ORDER BY 1;
SELECT t.Id, t.Name, SUM(l.Amount) AS Amount FROM ServiceLineView l JOIN RoomType t ON t.PkId = l.RoomTypePkId
WHERE l.ServiceType = 'MiniBar' AND date(l.DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@locationPkIds, '') = '' OR ',' || @locationPkIds || ',' LIKE '%,' || l.LocationPkId || ',%') AND (IFNULL(@roomPkIds, '') = '' OR ',' || @roomPkIds || ',' LIKE '%,' || l.RoomPkId || ',%')
GROUP BY t.PkId ORDER BY t.Id;
