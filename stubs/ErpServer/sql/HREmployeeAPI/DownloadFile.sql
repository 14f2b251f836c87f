-- object
-- Body {connInfo, documentPkId}: a decision's or contract's file: its name and its address on this server (none when
-- the document has no file).
SELECT (SELECT FileName FROM Decision WHERE PkId = @documentPkId AND FileUrl IS NOT NULL
        UNION ALL SELECT FileName FROM Contract WHERE PkId = @documentPkId AND FileUrl IS NOT NULL) AS FileName,
       (SELECT FileUrl FROM Decision WHERE PkId = @documentPkId UNION ALL SELECT FileUrl FROM Contract WHERE PkId = @documentPkId) AS FileUrl;
