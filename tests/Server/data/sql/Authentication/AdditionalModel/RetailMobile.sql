-- model: Company=object
SELECT * FROM Company ORDER BY PkId LIMIT 1;
