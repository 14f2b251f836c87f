-- model: OfficialNewsHeader=object, OfficialNewsPictureLine=list
-- Body {documentPkId}: a news item and its pictures in their order.
SELECT * FROM OfficialNewsHeader WHERE DocumentPkId = @documentPkId;
SELECT * FROM OfficialNewsPictureLine WHERE DocumentPkId = @documentPkId ORDER BY ViewOrder;
