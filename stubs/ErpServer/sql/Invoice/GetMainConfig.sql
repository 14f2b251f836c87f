-- scalar
-- Body {DbConnectionInfo, ConfigName}: the app's setting of that name (the app's own before the shared one).
SELECT Value FROM Configuration
WHERE Id = @ConfigName AND (SystemName = @DbConnectionInfo_SystemName OR SystemName IS NULL)
ORDER BY SystemName IS NULL LIMIT 1;
