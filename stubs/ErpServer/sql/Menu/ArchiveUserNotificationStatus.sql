-- none
-- Archives the user's notifications of the batch (an empty BatchId: all of them).
UPDATE UserNotificationLog SET Status = 'N', ModifiedDate = GETDATE()
WHERE UserPkId = @DbConnectionInfo_LoggedUserPkId AND (IFNULL(@BatchId, '') = '' OR BatchId = @BatchId);
