-- object
-- Body {connInfo, fileDesignPkId}: a policy's file row; FileUrl is its address on this server.
SELECT * FROM FileDesign WHERE PkId = @fileDesignPkId;
