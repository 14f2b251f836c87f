-- The Restaurant POS app's tables (named like the 026 entities, columns like the properties the app reads or writes)
-- and a small restaurant: one restaurant and POS with today's cashier day open, two halls with their tables, a menu,
-- two waiters (the framework's admin and user), printers, reasons for deleting printed lines and three open orders.
-- The company is the framework's Company row.

-- The app's settings, read at login (Configuration rows of its SystemName).
INSERT INTO Configuration (Id, Name, Value, DefaultValue, SystemName, Status) VALUES
  ('IsVatPayer', 'НӨАТ төлөгч эсэх', 'Y', 'N', 'RestaurantPOSMobile', 'Y'),
  ('VatPercent', 'НӨАТ-ын хувь', '10', '10', 'RestaurantPOSMobile', 'Y'),
  ('IsCityTaxPayer', 'НХАТ төлөгч эсэх', 'Y', 'N', 'RestaurantPOSMobile', 'Y'),
  ('CityTaxPercent', 'НХАТ-ын хувь', '1', '1', 'RestaurantPOSMobile', 'Y'),
  ('HasCityTaxDirectSale', 'Шууд борлуулалтад НХАТ тооцох эсэх', 'N', 'N', 'RestaurantPOSMobile', 'Y'),
  ('ItemTaxMethod', 'Барааны татвар тооцох арга', 'WITHVAT', 'WITHVAT', 'RestaurantPOSMobile', 'Y'),
  ('POSOrderDeleteTime', 'Хэвлэгдсэн захиалгыг устгах хугацаа (минут)', '60', '0', 'RestaurantPOSMobile', 'Y'),
  ('UseKitchen', 'Гал тогооны дэлгэц ашиглах эсэх', 'N', 'N', 'RestaurantPOSMobile', 'Y');

-- The app's menus, kept as 01_framework.sql describes (its own PkIds from 5001, ViewOrder below the shared Home's 80).
-- In the navigation: MainFragment, the order list, which opens inside the main screen; RefreshInfo, without a
-- LinkSource, which the app's MainActivity catches to reload the POS data; the item and reason lists. Not shown, only
-- read for their permissions: Sale (the sale screen's ActivityId) and DelPOSOrderDeleteTime. The item list reads its
-- permissions by Item, the reason list by Reason (the info lists drop the "List" of their ActivityId).
INSERT INTO Menu (PkId, Id, Name, LinkSource, MenuType, ShowInNavbar, SortedOrder, SystemName, ViewOrder, HasSeperator, Status, MenuId)
VALUES
  (5001, 'MainFragment', 'Захиалга', 'SolmeVik.RestaurantPOSMobile;SolmeVik.RestaurantPOSMobile.MainFragment', 'Form', 'Y', '01', 'RestaurantPOSMobile', 1, 'N', 'Y', 5001),
  (5002, 'RefreshInfo', 'Лавлах сэргээх', NULL, 'Form', 'Y', '02', 'RestaurantPOSMobile', 2, 'N', 'Y', 5002),
  (5003, 'Item', 'Бараа', 'SolmeVik.RestaurantPOSMobile;SolmeVik.RestaurantPOSMobile.ItemListActivity', 'Form', 'Y', '03', 'RestaurantPOSMobile', 3, 'N', 'Y', 5003),
  (5004, 'Reason', 'Устгах шалтгаан', 'SolmeVik.RestaurantPOSMobile;SolmeVik.RestaurantPOSMobile.ReasonListActivity', 'Form', 'Y', '04', 'RestaurantPOSMobile', 4, 'N', 'Y', 5004),
  (5005, 'Sale', 'Захиалга бүртгэх', 'SolmeVik.RestaurantPOSMobile;SolmeVik.RestaurantPOSMobile.View.SaleActivity', 'Form', 'N', '05', 'RestaurantPOSMobile', 5, 'N', 'Y', 5005),
  (5006, 'DelPOSOrderDeleteTime', 'Хугацаа хэтэрсэн захиалга устгах', NULL, 'Form', 'N', '06', 'RestaurantPOSMobile', 6, 'N', 'Y', 5006);

-- Their permissions by group (1 Administrators, 2 Users). On the order list (MainFragment) a waiter may work on his own
-- orders (EditOrder, DeleteSale, ...); the ...Other variants, for other waiters' orders, are the administrators'.
-- Only administrators may take back a printed line (Sale DeleteSaleItem), also after POSOrderDeleteTime
-- (DelPOSOrderDeleteTime), and add, edit or delete items and reasons; View shows the other menus to both.
-- Nobody has NotAddItem (it forbids adding to a line on the sale screen).
WITH Grant (MenuPkId, Permission, PermissionName, ForUsers) AS (VALUES
  (5001, 'EditOrder', 'Захиалга засах', 1), (5001, 'EditOrderOther', 'Бусдын захиалга засах', 0),
  (5001, 'DeleteSale', 'Захиалга устгах', 1), (5001, 'DeleteSaleOther', 'Бусдын захиалга устгах', 0),
  (5001, 'Payment', 'Төлбөр төлөх', 1), (5001, 'PaymentOther', 'Бусдын захиалгын төлбөр', 0),
  (5001, 'ChangeTable', 'Ширээ солих', 1), (5001, 'ChangeTableOther', 'Бусдын захиалгын ширээ солих', 0),
  (5001, 'ChangeCashier', 'Зөөгч шилжүүлэх', 1), (5001, 'ChangeCashierOther', 'Бусдын захиалгын зөөгч шилжүүлэх', 0),
  (5001, 'SplitGuest', 'Зочдоор салгах', 1), (5001, 'SplitGuestOther', 'Бусдын захиалгыг зочдоор салгах', 0),
  (5001, 'JoinOrder', 'Захиалга нэгтгэх', 1), (5001, 'JoinOrderOther', 'Бусдын захиалга нэгтгэх', 0),
  (5001, 'Print', 'Хэвлэх', 1), (5001, 'LockTable', 'Ширээ түгжих', 1),
  (5002, 'View', 'View', 1),
  (5003, 'View', 'View', 1), (5003, 'Add', 'New', 0), (5003, 'Edit', 'Edit', 0), (5003, 'Delete', 'Delete', 0),
  (5004, 'View', 'View', 1), (5004, 'Add', 'New', 0), (5004, 'Edit', 'Edit', 0), (5004, 'Delete', 'Delete', 0),
  (5005, 'DeleteSaleItem', 'Хэвлэсэн мөр устгах', 0),
  (5006, 'DelPOSOrderDeleteTime', 'Хугацаа хэтэрсэн захиалга устгах', 0))
INSERT INTO MenuPermission (UserGroupPkId, MenuPkId, Permission, PermissionName, Status)
SELECT 1, MenuPkId, Permission, PermissionName, 'Y' FROM Grant
UNION ALL SELECT 2, MenuPkId, Permission, PermissionName, 'Y' FROM Grant WHERE ForUsers = 1;

CREATE TABLE Restaurant (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, OpenTime TEXT, TaxCalcType TEXT, Status TEXT);
-- a business day runs from OpenTime to the next day's OpenTime
INSERT INTO Restaurant VALUES (1, 'R01', 'Хаан ресторан', '1900-01-01T06:00:00', 'N', 'Y');

CREATE TABLE POS (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Status TEXT);
INSERT INTO POS VALUES (1, 'POS01', 'Касс 1', 'Y');

-- The POS's cashier days: the latest one is the current day, open (CashierStatus Y) until its day-close (N).
CREATE TABLE CashierDay (PkId INTEGER PRIMARY KEY, POSPkId INTEGER, CashierDocumentDate TEXT, CashierStatus TEXT);
INSERT INTO CashierDay VALUES (1, 1, date('now', 'localtime', '-1 day') || 'T00:00:00', 'N'),
                              (2, 1, date('now', 'localtime') || 'T00:00:00', 'Y');

CREATE TABLE Hall (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, ViewOrder INTEGER, RestaurantPkId INTEGER, Status TEXT);
INSERT INTO Hall VALUES (1, 'MAIN', 'Их танхим', 1, 1, 'Y'), (2, 'VIP', 'VIP танхим', 2, 1, 'Y');

CREATE TABLE RestaurantTable (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, ViewOrder INTEGER, HallPkId INTEGER, Status TEXT);
INSERT INTO RestaurantTable VALUES
  (1, 'T01', 'Ширээ 1', 1, 1, 'Y'), (2, 'T02', 'Ширээ 2', 2, 1, 'Y'), (3, 'T03', 'Ширээ 3', 3, 1, 'Y'),
  (4, 'T04', 'Ширээ 4', 4, 1, 'Y'), (5, 'T05', 'Ширээ 5', 5, 1, 'Y'), (6, 'T06', 'Ширээ 6', 6, 1, 'Y'),
  (7, 'V01', 'VIP 1', 1, 2, 'Y'), (8, 'V02', 'VIP 2', 2, 2, 'Y'), (9, 'V03', 'VIP 3', 3, 2, 'Y'), (10, 'V04', 'VIP 4', 4, 2, 'Y');

-- A table's lock: ActiveStatus Y is locked (LockTable writes these rows).
CREATE TABLE TableStatus (PkId INTEGER PRIMARY KEY, TablePkId INTEGER, ActiveStatus TEXT, Status TEXT);
INSERT INTO TableStatus VALUES (1, 10, 'Y', 'U');

CREATE VIEW TableView AS
SELECT t.PkId, t.Id, t.Name, t.ViewOrder, t.HallPkId, h.Name AS HallName, IFNULL(s.ActiveStatus, 'N') AS ActiveStatus, t.Status
FROM RestaurantTable t
JOIN Hall h ON h.PkId = t.HallPkId
LEFT JOIN TableStatus s ON s.TablePkId = t.PkId;

CREATE TABLE MenuCategory (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Color TEXT, ViewOrder INTEGER, Status TEXT);
INSERT INTO MenuCategory VALUES (1, 'FOOD', 'Хоол', '#E65100', 1, 'Y'), (2, 'DRINK', 'Ундаа', '#1565C0', 2, 'Y'),
                                (3, 'DESSERT', 'Амттан', '#AD1457', 3, 'Y');

-- The pick group's Id is the name its button shows; ItemColor colours its items that have no picture.
CREATE TABLE ItemPickGroup (PkId INTEGER PRIMARY KEY, Id TEXT, ViewOrder INTEGER, Color TEXT, ItemColor TEXT,
  MenuCategoryPkId INTEGER, Status TEXT);
INSERT INTO ItemPickGroup VALUES
  (1, 'Зууш', 1, '#FFB74D', '#FFE0B2', 1, 'Y'), (2, 'Шөл', 2, '#FF8A65', '#FFCCBC', 1, 'Y'),
  (3, 'Үндсэн хоол', 3, '#A1887F', '#D7CCC8', 1, 'Y'), (4, 'Халуун ундаа', 1, '#64B5F6', '#BBDEFB', 2, 'Y'),
  (5, 'Хүйтэн ундаа', 2, '#4DD0E1', '#B2EBF2', 2, 'Y'), (6, 'Амттан', 1, '#F06292', '#F8BBD0', 3, 'Y');

CREATE TABLE Printer (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Status TEXT);
INSERT INTO Printer VALUES (1, 'KITCHEN', 'Гал тогоо', 'Y'), (2, 'BAR', 'Бар', 'Y'), (3, 'VIPBAR', 'VIP бар', 'Y');

-- The printers an order can be sent to, by POS and hall (no hall: every hall).
CREATE TABLE PrinterConfig (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, PrinterName TEXT, POSPkId INTEGER,
  PrinterPkId INTEGER, HallPkId INTEGER, Status TEXT);
INSERT INTO PrinterConfig VALUES (1, 'KITCHEN', 'Гал тогоо', 'Гал тогоо', 1, 1, NULL, 'Y'),
                                 (2, 'BAR', 'Бар', 'Бар', 1, 2, NULL, 'Y'),
                                 (3, 'VIPBAR', 'VIP бар', 'VIP бар', 1, 3, 2, 'Y');

-- Items ("Item" is also what the item screens insert and update: ItemView objects). Prices hold VAT (ItemTaxMethod WITHVAT).
CREATE TABLE Item (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, PrintName TEXT, SalePrice DECIMAL, HasVat TEXT,
  HasCityTax TEXT, ItemPickGroupPkId INTEGER, Measure TEXT, IsPrintToKitchen TEXT, PrinterPkId INTEGER, IsUseDiscount TEXT,
  ItemType TEXT, IsTime TEXT, ViewOrder INTEGER, ActiveStatus TEXT, PictureUrl TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO Item (PkId, Id, Name, PrintName, SalePrice, HasVat, HasCityTax, ItemPickGroupPkId, Measure, IsPrintToKitchen,
  PrinterPkId, IsUseDiscount, ItemType, IsTime, ViewOrder, ActiveStatus, PictureUrl) VALUES
  (1, 'F001', 'Ногоон салат', NULL, 9500, 'Y', 'Y', 1, 'порц', 'Y', 1, 'N', 'Kitchen', 'N', 1, 'Y', 'pictures/items/F001.png'),
  (2, 'F002', 'Хуушуур', NULL, 3500, 'Y', 'Y', 1, 'ш', 'Y', 1, 'N', 'Kitchen', 'N', 2, 'Y', 'pictures/items/F002.png'),
  (3, 'F003', 'Гурилтай шөл', NULL, 12000, 'Y', 'Y', 2, 'аяга', 'Y', 1, 'N', 'Kitchen', 'N', 1, 'Y', 'pictures/items/F003.png'),
  (4, 'F004', 'Банштай шөл', NULL, 11000, 'Y', 'Y', 2, 'аяга', 'Y', 1, 'N', 'Kitchen', 'N', 2, 'Y', 'pictures/items/F004.png'),
  (5, 'F005', 'Цуйван', NULL, 15000, 'Y', 'Y', 3, 'порц', 'Y', 1, 'N', 'Kitchen', 'N', 1, 'Y', 'pictures/items/F005.png'),
  (6, 'F006', 'Бууз (6 ширхэг)', 'Бууз 6ш', 13500, 'Y', 'Y', 3, 'порц', 'Y', 1, 'N', 'Kitchen', 'N', 2, 'Y', 'pictures/items/F006.png'),
  (7, 'F007', 'Үхрийн стейк', NULL, 38000, 'Y', 'Y', 3, 'порц', 'Y', 1, 'N', 'Kitchen', 'N', 3, 'Y', 'pictures/items/F007.png'),
  (8, 'D001', 'Сүүтэй цай', NULL, 3000, 'Y', 'Y', 4, 'аяга', 'Y', 2, 'N', 'Bar', 'N', 1, 'Y', NULL),
  (9, 'D002', 'Кофе', NULL, 6500, 'Y', 'Y', 4, 'аяга', 'Y', 2, 'N', 'Bar', 'N', 2, 'Y', NULL),
  (10, 'D003', 'Кока кола 0.5л', NULL, 3500, 'Y', 'Y', 5, 'ш', 'Y', 2, 'N', 'Bar', 'N', 1, 'Y', NULL),
  (11, 'D004', 'Рашаан ус 0.5л', NULL, 2000, 'Y', 'Y', 5, 'ш', 'N', NULL, 'N', 'Bar', 'N', 2, 'Y', NULL),
  (12, 'S001', 'Зайрмаг', NULL, 5000, 'Y', 'Y', 6, 'ш', 'Y', 1, 'N', 'Kitchen', 'N', 1, 'Y', NULL),
  (13, 'S002', 'Шоколадтай бялуу', NULL, 8000, 'Y', 'Y', 6, 'ш', 'Y', 1, 'N', 'Kitchen', 'N', 2, 'Y', NULL);

CREATE VIEW ItemView AS
SELECT i.*, g.ViewOrder AS PickViewOrder, g.ItemColor AS PickColor
FROM Item i LEFT JOIN ItemPickGroup g ON g.PkId = i.ItemPickGroupPkId;

-- Reasons for taking back a line already printed to the kitchen.
CREATE TABLE Reason (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Status TEXT);
INSERT INTO Reason VALUES (1, 'R01', 'Зочин цуцалсан', 'Y'), (2, 'R02', 'Буруу бичсэн', 'Y'),
                          (3, 'R03', 'Хоол удсан', 'Y'), (4, 'R04', 'Чанарын асуудал', 'Y');

-- The restaurant's users: the framework's admin and user, both waiters.
CREATE TABLE RestaurantUserView (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, UserGroupPkId INTEGER, IsLocked TEXT,
  Type TEXT, Status TEXT);
INSERT INTO RestaurantUserView SELECT PkId, Id, Name, UserGroupPkId, IsLocked, 'Waiter', 'Y' FROM [User] WHERE Id IN ('admin', 'user');

-- Orders: open until done (OrderStatus D). DocumentPkId is the order's document, the key of its lines.
CREATE TABLE OrderHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT,
  DocumentType TEXT, DocumentDesc TEXT, BillNumber INTEGER, RestaurantPkId INTEGER, RestaurantName TEXT, POSPkId INTEGER,
  TablePkId INTEGER, TableId TEXT, TableName TEXT, HallPkId INTEGER, HallName TEXT, WaiterPkId INTEGER, WaiterId TEXT,
  WaiterName TEXT, GuestQty INTEGER, GuestAdultQty INTEGER, GuestAdultWomenQty INTEGER, GuestChildQty INTEGER,
  GuestForeingQty INTEGER, GuestShowQty INTEGER, OrderType TEXT, OrderStatus TEXT, KitchenStatus TEXT,
  TotalAmount DECIMAL, TotalBaseAmount DECIMAL, TotalPayAmount DECIMAL, TotalAmountNonVat DECIMAL, TotalAmountVat DECIMAL,
  VatAmount DECIMAL, CityTaxAmount DECIMAL, TotalDiscountAmount DECIMAL, TotalItemDiscount DECIMAL, TotalItemQty DECIMAL,
  TotalItemCount DECIMAL, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

CREATE TABLE OrderLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, ItemPkId INTEGER, ItemId TEXT,
  ItemName TEXT, ItemPrintName TEXT, ItemNote TEXT, Measure TEXT, Qty DECIMAL, FreeQty DECIMAL, PrintedQty DECIMAL,
  BasePrice DECIMAL, BasePriceNonVat DECIMAL, Price DECIMAL, DiscountPercent DECIMAL, DiscountAmount DECIMAL,
  ItemDiscount DECIMAL, BaseAmount DECIMAL, Amount DECIMAL, AmountNonVat DECIMAL, AmountVat DECIMAL, PayAmount DECIMAL,
  VatAmount DECIMAL, CityTaxAmount DECIMAL, HasVat TEXT, HasCityTax TEXT, IsUseDiscount TEXT, IsPrintToKitchen TEXT,
  PrinterPkId INTEGER, KitchenPkId INTEGER, ItemTypes TEXT, CookerItemStatus TEXT, IsTime TEXT, IsTimeEnd TEXT,
  HasBonus TEXT, UseBonus TEXT, FeeItemPercent DECIMAL, TicketId INTEGER, ParentPkId INTEGER, ModifierPkId INTEGER,
  GuestId INTEGER, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

-- A deleted order, moved here from OrderHeader (ModifiedBy/ModifiedDate: who deleted it and when).
CREATE TABLE LogOrderHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT,
  DocumentType TEXT, DocumentDesc TEXT, BillNumber INTEGER, RestaurantPkId INTEGER, RestaurantName TEXT, POSPkId INTEGER,
  TablePkId INTEGER, TableId TEXT, TableName TEXT, HallPkId INTEGER, HallName TEXT, WaiterPkId INTEGER, WaiterId TEXT,
  GuestQty INTEGER, OrderStatus TEXT, TotalAmount DECIMAL, TotalBaseAmount DECIMAL, TotalPayAmount DECIMAL,
  TotalAmountNonVat DECIMAL, VatAmount DECIMAL, CityTaxAmount DECIMAL, TotalDiscountAmount DECIMAL, TotalItemQty DECIMAL,
  TotalItemCount DECIMAL, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

-- The log of printed lines taken back, with their reason.
CREATE TABLE SaleDeletedLine (PkId INTEGER PRIMARY KEY, DeletedByBill TEXT, DocumentDate TEXT, DocumentNumber TEXT,
  DocumentPkId INTEGER, ItemPkId INTEGER, ItemId TEXT, ItemName TEXT, ItemType TEXT, ItemPrintName TEXT, Qty DECIMAL,
  Price DECIMAL, Amount DECIMAL, ReasonPkId INTEGER, ReasonName TEXT, RestaurantPkId INTEGER, WaiterPkId INTEGER,
  TablePkId INTEGER, TableName TEXT, DocumentCreatedDate TEXT, DocumentCreatedBy TEXT, SaleLineCreatedDate TEXT,
  SaleLineCreatedBy TEXT, PrinterPkId INTEGER, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

-- There is no printer: what would have been printed (kitchen tickets, bills, copies to other printers) is kept here.
CREATE TABLE PrintLog (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, PrinterPkId INTEGER, Title TEXT, ItemName TEXT,
  Qty DECIMAL, CreatedBy TEXT, CreatedDate TEXT);

-- Three open orders of today, their lines already printed to the kitchen; the user's 1003 was opened longer ago than
-- POSOrderDeleteTime (60 minutes), so its lines are past the time a printed line may be taken back.
WITH Day (Today) AS (SELECT CashierDocumentDate FROM CashierDay WHERE CashierStatus = 'Y'),
     Opened (ByAdmin, ByUser, Early) AS (SELECT strftime('%Y-%m-%dT%H:%M:%S', 'now', 'localtime', '-40 minutes'),
                                                strftime('%Y-%m-%dT%H:%M:%S', 'now', 'localtime', '-25 minutes'),
                                                strftime('%Y-%m-%dT%H:%M:%S', 'now', 'localtime', '-90 minutes'))
INSERT INTO OrderHeader (PkId, DocumentPkId, DocumentDate, DocumentNumber, DocumentType, DocumentDesc, BillNumber,
  RestaurantPkId, RestaurantName, POSPkId, TablePkId, TableId, TableName, HallPkId, HallName, WaiterPkId, WaiterId,
  WaiterName, GuestQty, GuestAdultQty, GuestAdultWomenQty, GuestChildQty, GuestForeingQty, GuestShowQty, OrderType,
  Status, CreatedBy, CreatedDate, ModifiedBy, ModifiedDate)
SELECT 1, 1001, Today, '0001', 'Sale', 'ПОС-ын борлуулалт', 1, 1, 'Хаан ресторан', 1, 2, 'T02', 'Ширээ 2', 1, 'Их танхим',
       1, 'admin', 'Administrator', 2, 1, 1, 0, 0, 0, 'I', 'U', 'admin', ByAdmin, 'admin', ByAdmin FROM Day, Opened
UNION ALL
SELECT 2, 1002, Today, '0002', 'Sale', 'ПОС-ын борлуулалт', 2, 1, 'Хаан ресторан', 1, 7, 'V01', 'VIP 1', 2, 'VIP танхим',
       2, 'user', 'Bat Dorj', 4, 2, 1, 1, 0, 0, 'I', 'U', 'user', ByUser, 'user', ByUser FROM Day, Opened
UNION ALL
SELECT 3, 1003, Today, '0003', 'Sale', 'ПОС-ын борлуулалт', 3, 1, 'Хаан ресторан', 1, 8, 'V02', 'VIP 2', 2, 'VIP танхим',
       2, 'user', 'Bat Dorj', 2, 2, 0, 0, 0, 0, 'I', 'U', 'user', Early, 'user', Early FROM Day, Opened;

WITH Line (PkId, DocumentPkId, ItemPkId, Qty) AS (VALUES (1, 1001, 5, 2), (2, 1001, 8, 2),
                                                          (3, 1002, 4, 4), (4, 1002, 6, 2), (5, 1002, 10, 3),
                                                          (6, 1003, 9, 2), (7, 1003, 12, 1))
INSERT INTO OrderLine (PkId, DocumentPkId, DocumentDate, ItemPkId, ItemId, ItemName, ItemPrintName, Measure, Qty, FreeQty,
  PrintedQty, BasePrice, Price, DiscountPercent, DiscountAmount, ItemDiscount, HasVat, HasCityTax, IsUseDiscount,
  IsPrintToKitchen, PrinterPkId, ItemTypes, CookerItemStatus, IsTime, IsTimeEnd, FeeItemPercent, TicketId, GuestId, Status,
  CreatedBy, CreatedDate, ModifiedBy, ModifiedDate)
SELECT l.PkId, o.DocumentPkId, o.DocumentDate, i.PkId, i.Id, i.Name, IFNULL(i.PrintName, i.Name), i.Measure, l.Qty, 0, l.Qty,
       i.SalePrice, i.SalePrice, 0, 0, 0, 'Y', 'Y', i.IsUseDiscount, i.IsPrintToKitchen, i.PrinterPkId, i.ItemType, 'N',
       i.IsTime, 'N', 0, 1, 0, 'U', o.CreatedBy, o.CreatedDate, o.CreatedBy, o.CreatedDate
FROM Line l JOIN OrderHeader o ON o.DocumentPkId = l.DocumentPkId JOIN Item i ON i.PkId = l.ItemPkId;

-- the amounts as the app works them out (BillUtils, WITHVAT): VAT inside the price, city tax on top of the net amount
UPDATE OrderLine SET BasePriceNonVat = Price - round(Price * 10 / 110.0, 6), BaseAmount = BasePrice * Qty,
  Amount = Price * Qty, AmountVat = Price * Qty, VatAmount = round(Price * Qty * 10 / 110.0, 6);
UPDATE OrderLine SET CityTaxAmount = round((Amount - VatAmount) / 100.0, 6), AmountNonVat = round(Amount - VatAmount, 6);
UPDATE OrderLine SET PayAmount = round(Amount + CityTaxAmount);
UPDATE OrderHeader SET TotalAmount = t.Amount, TotalBaseAmount = t.BaseAmount, TotalPayAmount = t.PayAmount,
  TotalAmountVat = t.AmountVat, VatAmount = t.VatAmount, CityTaxAmount = t.CityTaxAmount,
  TotalAmountNonVat = t.PayAmount - t.VatAmount - t.CityTaxAmount, TotalDiscountAmount = 0, TotalItemDiscount = 0,
  TotalItemQty = t.Qty, TotalItemCount = t.Count
FROM (SELECT DocumentPkId, SUM(Amount) AS Amount, SUM(BaseAmount) AS BaseAmount, round(SUM(PayAmount), 2) AS PayAmount,
             SUM(AmountVat) AS AmountVat, round(SUM(VatAmount), 2) AS VatAmount, round(SUM(CityTaxAmount), 2) AS CityTaxAmount,
             SUM(Qty) AS Qty, COUNT(*) AS Count
      FROM OrderLine GROUP BY DocumentPkId) t
WHERE t.DocumentPkId = OrderHeader.DocumentPkId;
