-- scalar
-- Body {regNo}: the tax payer's name; an unknown registry number is refused.
SELECT Name FROM TaxPayer WHERE RegNo = trim(@regNo);
SELECT 'Татвар төлөгч олдсонгүй: ' || IFNULL(@regNo, '') AS Error
WHERE NOT EXISTS (SELECT 1 FROM TaxPayer WHERE RegNo = trim(@regNo));
