-- scalar
-- The registry number of the company this server keeps.
SELECT RegistryNumber FROM Company ORDER BY PkId LIMIT 1;
