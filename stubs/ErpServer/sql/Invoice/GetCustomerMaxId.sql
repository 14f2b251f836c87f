-- scalar
-- Body {DbConnectionInfo}: the next free customer code: the largest numeric code plus one, eight digits.
SELECT substr('00000000' || (IFNULL(MAX(CAST(Id AS INTEGER)), 0) + 1), -8) FROM Customer WHERE Id GLOB '[0-9]*';
