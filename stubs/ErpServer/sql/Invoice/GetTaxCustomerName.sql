-- scalar
-- Body {DbConnectionInfo, CustomerId}: the name of the tax payer of that registry number.
SELECT 'Татвар төлөгч олдсонгүй.' AS Error WHERE NOT EXISTS (SELECT 1 FROM TaxPayer WHERE RegNo = @CustomerId);
SELECT Name FROM TaxPayer WHERE RegNo = @CustomerId;
