-- list
-- Body {connectionInfo, blockPkId, roomStatusPkId}: the rooms (RoomView) of a block and in a state (0: any).
SELECT * FROM RoomView
WHERE (IFNULL(@blockPkId, 0) = 0 OR HotelBlockPkId = @blockPkId) AND (IFNULL(@roomStatusPkId, 0) = 0 OR RoomStatusPkId = @roomStatusPkId)
ORDER BY HotelBlockPkId, HotelFloorPkId, Id;
