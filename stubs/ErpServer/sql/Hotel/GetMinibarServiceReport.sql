-- list
-- Body {connectionInfo, beginDate, endDate, locationPkId, itemPkId, userPkId}: the minibar sold in the days at a
-- location, of one item (0: any), one row a line.
SELECT l.* FROM ServiceLineView l
WHERE l.ServiceType = 'MiniBar' AND date(l.DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
  AND (IFNULL(@locationPkId, 0) = 0 OR l.LocationPkId = @locationPkId) AND (IFNULL(@itemPkId, 0) = 0 OR l.ItemPkId = @itemPkId)
ORDER BY l.DocumentDate, l.DocumentNumber, l.PkId;
