-- none
-- Body {DbConnectionInfo, PhoneNumber}: a phone may sign up when no organization has it yet.
SELECT 'Утасны дугаар буруу байна.' AS Error WHERE length(IFNULL(@PhoneNumber, '')) <> 8;
SELECT 'Энэ утасны дугаараар бүртгүүлсэн байна.' AS Error WHERE EXISTS (SELECT 1 FROM Organization WHERE Mobile = @PhoneNumber);
