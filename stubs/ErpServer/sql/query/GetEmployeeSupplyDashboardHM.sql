-- dataset
-- @employeePkId: the supplies handed to the employee, in money, by DashboardType: SumSupply all, AverageYear a year's
-- average, LastYear, ThisYear, ByYear one row a year, ByType one row a kind.
WITH s AS (SELECT * FROM EmployeeSupplyAmount WHERE EmployeePkId = @employeePkId), y AS (SELECT CAST(strftime('%Y', 'now', 'localtime') AS INTEGER) AS Now)
SELECT @employeePkId AS EmployeePkId, 'SumSupply' AS DashboardType, 0 AS Year, 0 AS SupplyTypePkId, NULL AS SupplyTypeName, IFNULL(SUM(Amount), 0) AS Amount FROM s
UNION ALL SELECT @employeePkId, 'AverageYear', 0, 0, NULL, IFNULL(SUM(Amount) / COUNT(DISTINCT Year), 0) FROM s
UNION ALL SELECT @employeePkId, 'LastYear', Now - 1, 0, NULL, IFNULL(SUM(Amount), 0) FROM s, y WHERE Year = Now - 1
UNION ALL SELECT @employeePkId, 'ThisYear', Now, 0, NULL, IFNULL(SUM(Amount), 0) FROM s, y WHERE Year = Now
UNION ALL SELECT * FROM (SELECT @employeePkId, 'ByYear', Year, 0, NULL, SUM(Amount) FROM s GROUP BY Year ORDER BY Year)
UNION ALL SELECT * FROM (SELECT @employeePkId, 'ByType', 0, SupplyTypePkId, SupplyTypeName, SUM(Amount) FROM s GROUP BY SupplyTypePkId, SupplyTypeName ORDER BY SupplyTypePkId);
