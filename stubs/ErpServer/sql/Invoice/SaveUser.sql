-- none
-- Body {DbConnectionInfo, UserModel}: signs up a verified phone: a user (the phone is its login name) in the Users group
-- and his organization.
SELECT 'Утасны дугаар баталгаажаагүй байна.' AS Error
WHERE NOT EXISTS (SELECT 1 FROM VerificationRequest WHERE PhoneNumber = @UserModel_Mobile AND IsVerified = 'Y');
SELECT 'Энэ утасны дугаараар бүртгүүлсэн байна.' AS Error
WHERE EXISTS (SELECT 1 FROM Organization WHERE Mobile = @UserModel_Mobile) OR EXISTS (SELECT 1 FROM [User] WHERE Id = @UserModel_Mobile);
SELECT 'Нууц үг хоосон байна.' AS Error WHERE IFNULL(@UserModel_Password, '') = '';
INSERT INTO [User] (Id, Name, Password, Status, UserGroupPkId, IsLocked, IsNeverExpire, CreatedBy, CreatedDate)
VALUES (@UserModel_Mobile, @UserModel_CompanyName, @UserModel_Password, 'Y', 2, 'N', 'Y', @UserModel_Mobile, GETDATE());
INSERT INTO Organization (Id, Name, RegistryNumber, UserPkId, Mobile, IsVatPayer, Email, Address, Status, CreatedBy, CreatedDate)
VALUES (@UserModel_RegistryNumber, @UserModel_CompanyName, @UserModel_RegistryNumber, last_insert_rowid(), @UserModel_Mobile,
        IFNULL(@UserModel_IsVatPayer, 'N'), @UserModel_Email, @UserModel_Address, 'U', @UserModel_Mobile, GETDATE());
