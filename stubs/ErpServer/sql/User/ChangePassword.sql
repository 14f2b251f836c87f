-- none
-- Body {DbConnectionInfo, Id, CurrentPass, NewPass}: a wrong current password is refused.
SELECT 'Одоогийн нууц үг буруу байна.' AS Error
WHERE NOT EXISTS (SELECT 1 FROM [User] WHERE Id = @Id COLLATE NOCASE AND Password = @CurrentPass);
SELECT 'Шинэ нууц үг хоосон байна.' AS Error WHERE IFNULL(@NewPass, '') = '';
UPDATE [User] SET Password = @NewPass, ModifiedBy = @Id, ModifiedDate = GETDATE() WHERE Id = @Id COLLATE NOCASE;
