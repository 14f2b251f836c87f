-- list
-- The signed-in user's notifications, archived ones (Status N) left out.
SELECT * FROM UserNotificationLog
WHERE UserPkId = @DbConnectionInfo_LoggedUserPkId AND IFNULL(Status, 'Y') <> 'N'
ORDER BY CreatedDate DESC, PkId DESC;
