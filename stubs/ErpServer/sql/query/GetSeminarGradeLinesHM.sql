-- dataset
-- @documentPkId, @employeePkId: a training's material and the employee's certificate (Table), and the employee's grades
-- of its lines (Table1: teachers, subjects...).
SELECT a.CertificateName, a.CertificateData, s.SeminarFileName, s.SeminarFileData
FROM Seminar s JOIN SeminarEmployee a ON a.DocumentPkId = s.DocumentPkId AND a.EmployeePkId = @employeePkId WHERE s.DocumentPkId = @documentPkId;
SELECT g.PkId AS SeminarGradeLinePkId, g.LinePkId, g.Note, g.Grade, l.TypeName, l.Name AS LineName, g.LineTableName
FROM SeminarGradeLine g JOIN SeminarLine l ON l.PkId = g.LinePkId
WHERE g.DocumentPkId = @documentPkId AND g.EmployeePkId = @employeePkId ORDER BY l.PkId;
