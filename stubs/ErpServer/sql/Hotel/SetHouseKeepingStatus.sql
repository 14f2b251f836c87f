-- none
-- Body {connectionInfo, houseKeepingStatusPkId, rooms}: the rooms' new housekeeping state; each room's open change ends
-- now and a new one, by the signed-in user, begins.
UPDATE HouseKeepingStatusInfo SET EndDate = strftime('%Y-%m-%dT%H:%M:%S', 'now', 'localtime'), ModifiedBy = @DbConnectionInfo_LoggedUserId,
  ModifiedDate = GETDATE()
WHERE EndDate IS NULL AND RoomPkId IN (SELECT value ->> 'PkId' FROM json_each(IFNULL(@rooms, '[]')));
INSERT INTO HouseKeepingStatusInfo (RoomPkId, CurrentHouseKeepingStatusPkId, BeginDate, UserPkId, CreatedBy, CreatedDate)
SELECT value ->> 'PkId', @houseKeepingStatusPkId, strftime('%Y-%m-%dT%H:%M:%S', 'now', 'localtime'), @DbConnectionInfo_LoggedUserPkId,
       @DbConnectionInfo_LoggedUserId, GETDATE()
FROM json_each(IFNULL(@rooms, '[]'));
UPDATE Room SET HouseKeepingStatusPkId = @houseKeepingStatusPkId
WHERE PkId IN (SELECT value ->> 'PkId' FROM json_each(IFNULL(@rooms, '[]')));
