-- list
-- Body {OrderDate}: the canteen's orders of the day, a row per employee and dish.
SELECT o.EmployeePkId, e.ParentName || ' ' || e.Name AS EmployeeName, o.FoodPkId, o.FoodName, o.FoodQty
FROM FoodOrder o JOIN Employee e ON e.PkId = o.EmployeePkId WHERE date(o.OrderDate) = date(@OrderDate) ORDER BY o.FoodPkId, e.Name;
