-- scalar
-- Body {DbConnectionInfo, CustomerId, OrgPkId}: the name of the tax payer of that registry number (the organization's
-- own customer of that registry number first).
SELECT 'Татвар төлөгч олдсонгүй.' AS Error
WHERE NOT EXISTS (SELECT 1 FROM TaxPayer WHERE RegNo = @CustomerId)
  AND NOT EXISTS (SELECT 1 FROM Customer WHERE RegistryNumber = @CustomerId AND OrganizationPkId = @OrgPkId);
SELECT IFNULL((SELECT Name FROM Customer WHERE RegistryNumber = @CustomerId AND OrganizationPkId = @OrgPkId),
              (SELECT Name FROM TaxPayer WHERE RegNo = @CustomerId));
