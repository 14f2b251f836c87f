-- list
-- Body {DbConnectionInfo, CurrentUser, DocumentPkId}: the printers the order can be sent to (its POS's, for its hall).
SELECT c.* FROM PrinterConfig c JOIN OrderHeader o ON o.DocumentPkId = @DocumentPkId
WHERE c.Status = 'Y' AND (c.POSPkId IS NULL OR c.POSPkId = o.POSPkId) AND (c.HallPkId IS NULL OR c.HallPkId = o.HallPkId)
ORDER BY c.PkId;
