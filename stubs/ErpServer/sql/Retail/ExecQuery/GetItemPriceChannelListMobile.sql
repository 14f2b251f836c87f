-- dataset
-- Body {connectionInfo, pocedureName, userPkId}: the price channels, each with the number of items it prices.
SELECT c.PkId, c.Id, c.Name, (SELECT COUNT(DISTINCT p.ItemPkId) FROM ItemPrice p WHERE p.PriceChannelPkId = c.PkId AND p.Status = 'Y') AS ItemCount
FROM ItemPriceChannel c
ORDER BY c.Id;
