-- none
-- Body {DbConnectionInfo, PhoneNumber}: the phone of an organization (its user may recover the password).
SELECT 'Энэ утасны дугаараар бүртгэл олдсонгүй.' AS Error WHERE NOT EXISTS (SELECT 1 FROM Organization WHERE Mobile = @PhoneNumber);
