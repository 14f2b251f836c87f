-- raw model: VideosContents=list, VideosContentGroups=list
-- Body {ApplicationName, HardwareId}: the help videos of the app (and those of every app) and their groups.
SELECT * FROM SupportVideosContent WHERE SystemName IS NULL OR SystemName = @ApplicationName ORDER BY PkId;
SELECT * FROM SupportVideosContentGroup ORDER BY SortedOrder;
