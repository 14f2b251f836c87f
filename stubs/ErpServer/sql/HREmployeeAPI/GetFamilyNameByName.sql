-- list
-- Body {Name}: the family names containing the typed text.
SELECT * FROM FamilyName WHERE IFNULL(@Name, '') <> '' AND Name LIKE '%' || @Name || '%' ORDER BY Name;
