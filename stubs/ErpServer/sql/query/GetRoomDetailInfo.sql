-- dataset
-- No parameters: the rooms with their housekeeping state and its last change (RoomView: BeginDate, EndDate, CleanedBy).
SELECT * FROM RoomView ORDER BY Id;
