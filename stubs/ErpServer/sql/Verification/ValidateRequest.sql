-- none
-- Body {DbConnectionInfo, PhoneNumber, Password}: the Password is the code of the phone's request.
SELECT 'Баталгаажуулах код буруу байна.' AS Error
WHERE NOT EXISTS (SELECT 1 FROM VerificationRequest WHERE PhoneNumber = @PhoneNumber AND Code = @Password AND IsVerified = 'N');
UPDATE VerificationRequest SET IsVerified = 'Y' WHERE PhoneNumber = @PhoneNumber AND Code = @Password;
