-- dataset
-- @beginDate, @endDate, @employeePkId: the meetings of the period the employee takes part in, with their participants'
-- count, state's name and whether he leads them (IsModerator), latest first.
SELECT m.DocumentPkId, m.DocumentNumber, m.DocumentDesc, m.DocumentDate, m.BeginTime, m.EndTime,
       (SELECT COUNT(*) FROM MeetingLine a WHERE a.DocumentPkId = m.DocumentPkId) AS EmployeeCount, m.MeetingStatus,
       c.Name AS MeetingStatusStr, l.IsModerator, m.CreatedBy, m.CreatedDate, m.ModifiedBy, m.ModifiedDate
FROM Meeting m JOIN MeetingLine l ON l.DocumentPkId = m.DocumentPkId AND l.EmployeePkId = @employeePkId
LEFT JOIN Constant c ON c.Type = 'MeetingStatus' AND c.Value = m.MeetingStatus
WHERE date(m.DocumentDate) BETWEEN date(@beginDate) AND date(@endDate)
ORDER BY m.DocumentDate DESC, m.BeginTime DESC;
