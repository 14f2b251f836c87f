-- model: CashierDocumentDate=scalar, CashierStatus=scalar, Companies=list, Restaurant=object, POS=object, Items=list, MenuCategories=list, ItemPickGroups=list, Tables=list, Halls=list
-- Body {DbConnectionInfo, UserPkId}: the ConfigModel the app works from: the current cashier day, the restaurant and its
-- POS, the menu (active items with their picture's path on this server) and the halls and tables.
SELECT CashierDocumentDate FROM CashierDay ORDER BY CashierDocumentDate DESC, PkId DESC LIMIT 1;
SELECT CashierStatus FROM CashierDay ORDER BY CashierDocumentDate DESC, PkId DESC LIMIT 1;
SELECT * FROM Company ORDER BY PkId;
SELECT * FROM Restaurant WHERE Status = 'Y' ORDER BY PkId LIMIT 1;
SELECT * FROM POS WHERE Status = 'Y' ORDER BY PkId LIMIT 1;
SELECT * FROM ItemView WHERE IFNULL(ActiveStatus, 'Y') = 'Y' ORDER BY ItemPickGroupPkId, ViewOrder;
SELECT * FROM MenuCategory WHERE Status = 'Y' ORDER BY ViewOrder;
SELECT * FROM ItemPickGroup WHERE Status = 'Y' ORDER BY MenuCategoryPkId, ViewOrder;
SELECT * FROM TableView WHERE Status = 'Y' ORDER BY HallPkId, ViewOrder;
SELECT * FROM Hall WHERE Status = 'Y' ORDER BY ViewOrder;
