-- model: Company=object
-- The Hotel app's part of the sign-in (AdditionalModel): the company.
SELECT * FROM Company ORDER BY PkId LIMIT 1;
