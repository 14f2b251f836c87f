-- list
-- @templatePkId: the properties a 360° template rates.
SELECT PkId, Id, Name FROM MultiRaterProperty WHERE MultiRaterTemplatePkId = @templatePkId AND Status = 'Y' ORDER BY Id;
