-- list
-- The signed-in user's notifications, archived ones (Status N) left out; an Icon kept as a path on this server is
-- answered as its full address (the later Icon column replaces the stored one).
SELECT *, CASE WHEN IFNULL(Icon, '') = '' OR Icon LIKE 'http%' THEN Icon
               ELSE 'http://' || @ServerHost || ':' || @ServerPort || '/' || Icon END AS Icon
FROM UserNotificationLog
WHERE UserPkId = @DbConnectionInfo_LoggedUserPkId AND IFNULL(Status, 'Y') <> 'N'
ORDER BY CreatedDate DESC, PkId DESC;
