-- dataset
-- @employeePkId: the fixed assets the employee holds or held (EndQty, the quantity he still holds), with their place.
SELECT PkId AS AssetPkId, AssetTypeId, AssetTypeName, AssetId, MeasureId, MeasureId AS MeasureName, AssetLocationId, AssetLocationName,
       ServeDate, UsageYear, UsageNorm, EndQty
FROM EmployeeAsset WHERE EmployeePkId = @employeePkId ORDER BY ServeDate DESC;
