-- list
-- Body {employeePkId}: the dishes of the employee's organization cooked today (by the day of the week).
SELECT f.PkId, f.Id, f.Name, f.OrganizationPkId, f.Monday, f.Tuesday, f.Wednesday, f.Thursday, f.Friday, f.Saturday, f.Sunday, f.ImageUrl
FROM FoodMenu f JOIN Employee e ON e.PkId = @employeePkId AND e.OrganizationPkId = f.OrganizationPkId
WHERE CASE strftime('%w', 'now', 'localtime') WHEN '0' THEN f.Sunday WHEN '1' THEN f.Monday WHEN '2' THEN f.Tuesday WHEN '3' THEN f.Wednesday
      WHEN '4' THEN f.Thursday WHEN '5' THEN f.Friday ELSE f.Saturday END = 'Y'
ORDER BY f.Id;
