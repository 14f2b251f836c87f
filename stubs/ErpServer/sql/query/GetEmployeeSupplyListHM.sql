-- dataset
-- @organizationPkId, @employeePkId: the supply items handed to the employee in the organization.
SELECT SupplyItemId, ItemId, ItemName, MeasureName, WarehouseName, BeginUsedDate, UsageNorm, EndQty
FROM EmployeeSupplyItem WHERE OrganizationPkId = @organizationPkId AND EmployeePkId = @employeePkId ORDER BY BeginUsedDate DESC, SupplyItemId;
