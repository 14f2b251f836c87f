-- none
-- Body {DbConnectionInfo, PhoneNumber}: keeps a six-digit code for the phone (the code the SMS would carry).
SELECT 'Утасны дугаараа оруулна уу.' AS Error WHERE IFNULL(@PhoneNumber, '') = '';
INSERT INTO VerificationRequest (PhoneNumber, Code, IsVerified, CreatedDate)
VALUES (@PhoneNumber, substr('000000' || (abs(random()) % 1000000), -6), 'N', GETDATE());
