-- none
-- Body {DbConnectionInfo, Mobile, NewPassword}: the new password of the user of the organization of that phone.
SELECT 'Энэ утасны дугаараар бүртгэл олдсонгүй.' AS Error WHERE NOT EXISTS (SELECT 1 FROM Organization WHERE Mobile = @Mobile);
SELECT 'Шинэ нууц үг хоосон байна.' AS Error WHERE IFNULL(@NewPassword, '') = '';
UPDATE [User] SET Password = @NewPassword, ModifiedDate = GETDATE() WHERE PkId = (SELECT UserPkId FROM Organization WHERE Mobile = @Mobile);
