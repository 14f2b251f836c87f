-- none
-- Body {}: the server keeps no content for the phones apart from what every call reads afresh: nothing to refresh.
SELECT 1 WHERE 0;
