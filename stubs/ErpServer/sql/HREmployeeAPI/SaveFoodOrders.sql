-- none
-- Body {connInfo, foodOrders}: the employee's orders of the day, one row per dish (none delivered yet).
INSERT INTO FoodOrder (PkId, OrderDate, OrganizationPkId, DepartmentPkId, PositionPkId, EmployeePkId, FoodPkId, FoodName, FoodQty, DeliveryQty,
  CreatedBy, CreatedDate)
SELECT json_extract(o.value, '$.PkId'), json_extract(o.value, '$.OrderDate'), json_extract(o.value, '$.OrganizationPkId'),
       json_extract(o.value, '$.DepartmentPkId'), json_extract(o.value, '$.PositionPkId'), json_extract(o.value, '$.EmployeePkId'),
       json_extract(o.value, '$.FoodPkId'), json_extract(o.value, '$.FoodName'), json_extract(o.value, '$.FoodQty'), 0,
       @connInfo_LoggedUserId, GETDATE()
FROM json_each(IFNULL(@foodOrders, '[]')) o;
