-- raw object
-- Body {Key}: the encrypted SupportVideosContentAccessModel, kept as it came.
INSERT INTO SupportVideosContentAccess ([Key], CreatedDate) VALUES (@Key, GETDATE());
SELECT last_insert_rowid() AS PkId;
