-- none
-- Body {DbConnectionInfo, PhoneNumber, OldPassword, Password, PasswordType}: the recovered password of the phone's user
-- (the phone verified first).
SELECT 'Утасны дугаар баталгаажаагүй байна.' AS Error
WHERE NOT EXISTS (SELECT 1 FROM VerificationRequest WHERE PhoneNumber = @PhoneNumber AND IsVerified = 'Y');
SELECT 'Шинэ нууц үг хоосон байна.' AS Error WHERE IFNULL(@Password, '') = '';
UPDATE [User] SET Password = @Password, ModifiedBy = Id, ModifiedDate = GETDATE()
WHERE PkId = (SELECT UserPkId FROM Organization WHERE Mobile = @PhoneNumber);
