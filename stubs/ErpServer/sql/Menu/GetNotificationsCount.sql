-- object
-- UserNotificationLogModel: how many of the user's notifications are not seen yet.
SELECT COUNT(*) AS NotificationCount FROM UserNotificationLog
WHERE UserPkId = @DbConnectionInfo_LoggedUserPkId AND IFNULL(IsSeen, 'N') <> 'Y' AND IFNULL(Status, 'Y') <> 'N';
