-- none
-- Body {DbConnectionInfo, CurrentUser, Language, DocumentPkId}: the order's bill; there is no printer, it is kept in PrintLog.
INSERT INTO PrintLog (DocumentPkId, PrinterPkId, Title, CreatedBy, CreatedDate)
VALUES (@DocumentPkId, NULL, @Language, @CurrentUser_Id, GETDATE());
