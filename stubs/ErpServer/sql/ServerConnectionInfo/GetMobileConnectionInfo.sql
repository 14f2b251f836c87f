-- object
-- A named connection (MobileConnectionInfo) that points at this server; null when the name is unknown.
SELECT PkId, Id, Name, SystemType, @ServerHost AS AppServer, @ServerPort AS AppPort, DbServer, DbPort, DbName, Status
FROM ServerConnection WHERE Id = trim(@ConnectionName) COLLATE NOCASE AND Status = 'Y';
