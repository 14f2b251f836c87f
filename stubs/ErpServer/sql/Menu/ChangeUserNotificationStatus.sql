-- none
-- Marks the user's notifications of the batch as seen (an empty BatchId: all of them).
UPDATE UserNotificationLog SET IsSeen = 'Y', ModifiedDate = GETDATE()
WHERE UserPkId = @DbConnectionInfo_LoggedUserPkId AND (IFNULL(@BatchId, '') = '' OR BatchId = @BatchId);
