-- none
-- Body {DbConnectionInfo, UserPkId}: the user's password becomes his login name again.
SELECT 'Хэрэглэгч олдсонгүй.' AS Error WHERE NOT EXISTS (SELECT 1 FROM [User] WHERE PkId = @UserPkId);
UPDATE [User] SET Password = Id, ModifiedDate = GETDATE() WHERE PkId = @UserPkId;
