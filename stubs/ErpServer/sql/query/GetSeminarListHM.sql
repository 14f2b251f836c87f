-- dataset
-- @employeePkId: the trainings the employee attended, with his share of their cost, latest first.
SELECT s.DocumentPkId, s.DocumentNumber, s.DocumentDesc, s.BeginDate, s.EndDate, s.SeminarCompanyName, s.Warehouse, s.SeminarGrade,
       s.SeminarState, s.BeginTime, a.EmployeeAmount, s.TotalTime, a.IsHaveCertificate
FROM Seminar s JOIN SeminarEmployee a ON a.DocumentPkId = s.DocumentPkId WHERE a.EmployeePkId = @employeePkId
ORDER BY s.BeginDate DESC;
