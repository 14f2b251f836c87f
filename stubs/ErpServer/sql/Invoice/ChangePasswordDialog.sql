-- none
-- Body {DbConnectionInfo, PhoneNumber, Password, NewPassword}: the organization's user changes his password; a wrong
-- current one is refused.
SELECT 'Хуучин нууц үг буруу байна.' AS Error
WHERE NOT EXISTS (SELECT 1 FROM [User] u JOIN Organization o ON o.UserPkId = u.PkId WHERE o.Mobile = @PhoneNumber AND u.Password = @Password);
SELECT 'Шинэ нууц үг хоосон байна.' AS Error WHERE IFNULL(@NewPassword, '') = '';
UPDATE [User] SET Password = @NewPassword, ModifiedBy = Id, ModifiedDate = GETDATE()
WHERE PkId = (SELECT UserPkId FROM Organization WHERE Mobile = @PhoneNumber);
