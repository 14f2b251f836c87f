-- none
-- Body {connInfo, employeePkIds, title, body, iOSLink, androidLink}: a notification for each employee's user (a user's
-- PkId is his employee's), all in one batch; the Android link opens the screen it names.
WITH Batch (Id) AS MATERIALIZED (SELECT lower(hex(randomblob(8))))
INSERT INTO UserNotificationLog (UserPkId, BatchId, SystemName, Body, Title, ViewControllerLink, ActivityLink, Status, IsSeen, CreatedBy, CreatedDate)
SELECT e.value, Batch.Id, 'HREmployeeMobile', @body, @title, @iOSLink, @androidLink, 'Y', 'N', @connInfo_LoggedUserId, GETDATE()
FROM json_each(IFNULL(@employeePkIds, '[]')) e CROSS JOIN Batch;
