-- list
-- Body {connInfo}: the honour board: the rewarded employees (RewardType BestEmployee, EmployeeOfYear, EmployeeOfMonth).
SELECT r.RewardType, r.EmployeePkId, e.ParentName || ' ' || e.Name AS EmployeeName, e.DepartmentName, e.PositionName, r.RewardName,
       r.RewardedDate, r.ImageUrl
FROM RewardedEmployee r JOIN EmployeeView e ON e.PkId = r.EmployeePkId ORDER BY r.RewardedDate DESC;
