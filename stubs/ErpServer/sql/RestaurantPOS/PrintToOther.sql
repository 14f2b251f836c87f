-- none
-- Body {DbConnectionInfo, CurrentUser, PrinterConfig (the printer's PkId), PrintEndOfDay, Language (the printer's name),
-- DocumentPkId}: the order to another printer; there is no printer, it is kept in PrintLog.
INSERT INTO PrintLog (DocumentPkId, PrinterPkId, Title, CreatedBy, CreatedDate)
VALUES (@DocumentPkId, @PrinterConfig, @Language, @CurrentUser_Id, GETDATE());
