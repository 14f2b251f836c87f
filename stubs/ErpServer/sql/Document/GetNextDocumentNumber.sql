-- scalar
-- Body {DbConnectionInfo, DocumentType, DocumentDate}: <type>-<year>-<n>, n counting the type's documents of that year.
SELECT @DocumentType || '-' || strftime('%Y', IFNULL(@DocumentDate, 'now')) || '-' || substr('0000' || (COUNT(*) + 1), -5)
FROM Document
WHERE DocumentType = @DocumentType AND strftime('%Y', DocumentDate) = strftime('%Y', IFNULL(@DocumentDate, 'now'));
