-- list
-- Body {connectionInfo, documentPkId}: a booking's guests.
SELECT * FROM BookingLine WHERE DocumentPkId = @documentPkId ORDER BY PkId;
