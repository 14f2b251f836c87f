-- none
-- One notification row for each of UserPkIds, all in one batch.
WITH Batch (Id) AS MATERIALIZED (SELECT lower(hex(randomblob(8))))
INSERT INTO UserNotificationLog (UserPkId, BatchId, SystemName, ServerKey, Body, Title, Url, ViewControllerLink, ActivityLink,
  Parameter, Icon, IOSMenuId, AndroidMenuId, Status, IsSeen, CreatedBy, CreatedDate)
SELECT u.value, Batch.Id, @DbConnectionInfo_SystemName, @ServerKey, @Body, @Title, @Url, @ViewControllerLink, @ActivityLink,
  @Parameter, @Icon, @IosMenuId, @AndroidMenuId, 'Y', 'N', @DbConnectionInfo_LoggedUserId, GETDATE()
FROM json_each(IFNULL(@UserPkIds, '[]')) u CROSS JOIN Batch;
