-- none
-- The body is the ErrorLogModel itself; it is kept in ErrorLog.
INSERT INTO ErrorLog (SystemName, ServerName, DatabaseName, ComputerName, AppServerName, HardwareId, MacAddress, Message,
  MessageFrom, StackTrace, SystemVersion, CreatedBy, CreatedDate, ModifiedBy, ModifiedDate)
VALUES (@SystemName, @ServerName, @DatabaseName, @ComputerName, @AppServerName, @HardwareId, @MacAddress, @Message,
  @MessageFrom, @StackTrace, @SystemVersion, @CreatedBy, IFNULL(@CreatedDate, GETDATE()), @ModifiedBy, @ModifiedDate);
