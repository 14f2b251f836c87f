-- list
-- Body {connectionInfo, documentPkId}: a booking's header.
SELECT * FROM BookingHeader WHERE DocumentPkId = @documentPkId;
