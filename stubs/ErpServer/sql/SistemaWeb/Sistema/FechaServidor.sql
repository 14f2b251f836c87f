-- scalar
-- The server's date and time, as text DateTime.Parse reads.
SELECT GETDATE();
