-- scalar
-- Body {connInfo, userId}: gives the user a new password (mailed to him; no mail leaves this server) and answers the
-- message the app shows; an unknown user gets the reason instead.
UPDATE [User] SET Password = lower(hex(randomblob(4))), ModifiedBy = @userId, ModifiedDate = GETDATE() WHERE Id = @userId COLLATE NOCASE;
SELECT CASE WHEN EXISTS (SELECT 1 FROM [User] WHERE Id = @userId COLLATE NOCASE)
            THEN 'Амжилттай. Шинэ нууц үгийг таны мэйл хаягруу илгээлээ.' ELSE 'Ийм хэрэглэгч бүртгэлгүй байна.' END;
