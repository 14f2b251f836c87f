-- object
-- Body {pkId}: a punishment's file: its name and its address on this server (none when it has no file).
SELECT (SELECT FileName FROM EmployeePunishment WHERE PkId = @pkId AND FileUrl IS NOT NULL) AS FileName,
       (SELECT FileUrl FROM EmployeePunishment WHERE PkId = @pkId) AS FileUrl;
