-- The Hotel app's tables (named like the 015 entities, columns like the properties the app reads or writes) and a small
-- hotel: two locations, six rooms of two types, price channels with seasons, two bookings waiting, two rooms with guests
-- (their payments and the minibar, room service and laundry they took), housekeeping history, and the app's menus.
-- The company is the framework's Company row; the minibar sells from the framework's Item rows (the restaurant's).
-- Dates count from today, so the guests are in the house whenever the server starts.

-- The app's settings, read at login (Configuration rows of its SystemName): prices hold VAT (10 %), the city tax (1 %)
-- comes on top of the net amount; a customer is not required on a check-in; rooms are priced by their price channel.
INSERT INTO Configuration (Id, Name, Value, DefaultValue, SystemName, Status) VALUES
  ('ChooseCustomerCheckIn', 'Зочин оруулахад харилцагч сонгох эсэх', 'N', 'N', 'HotelMobile', 'Y'),
  ('IsVatPayer', 'НӨАТ төлөгч эсэх', 'Y', 'N', 'HotelMobile', 'Y'),
  ('VatPercent', 'НӨАТ-ын хувь', '10', '10', 'HotelMobile', 'Y'),
  ('IsCityTaxPayer', 'НХАТ төлөгч эсэх', 'Y', 'N', 'HotelMobile', 'Y'),
  ('CityTaxPercent', 'НХАТ-ын хувь', '1', '1', 'HotelMobile', 'Y'),
  ('IsFreeVat', 'НӨАТ-аас чөлөөлөгдсөн эсэх', 'N', 'N', 'HotelMobile', 'Y'),
  ('ItemTaxMethod', 'Татвар тооцох арга', 'WITHVAT', 'WITHVAT', 'HotelMobile', 'Y'),
  ('UsePricePolice', 'Үнийн суваг ашиглах эсэх', 'Y', 'N', 'HotelMobile', 'Y');

-- The app's menus, kept as 01_framework.sql describes (PkIds from 4001, ViewOrder below the shared Home's 80). In the
-- navigation: the home dashboard, which opens inside the main screen, then sub menus of the app's screens. A menu's Id is
-- what its screen reads its permissions by (its ActivityId; the info lists drop the "List" of theirs: RoomList reads Room).
-- From 4050 the service document screens, which the document lists open by the rows' DocumentType (no tiles of their own).
WITH m (PkId, Id, Name, Class, Parent) AS (VALUES
  (4001, 'HomeDashboard', 'Нүүр хуудас', 'Views.HomeDashboardActivity', NULL),
  (4002, 'Reception', 'Ресепшн', NULL, NULL),
  (4003, 'CheckInDocument', 'Зочин оруулах', 'Views.CheckInActivity', 4002),
  (4004, 'CheckOutDocument', 'Зочин гаргах', 'Views.CheckOutActivity', 4002),
  (4005, 'PaymentDocument', 'Төлбөр төлөлт', 'Views.PaymentActivity', 4002),
  (4006, 'BookingDocumentList', 'Захиалгын жагсаалт', 'Views.BookingDocumentListActivity', 4002),
  (4007, 'RoomDashboardActivity', 'Өрөөний хяналт', 'RoomDashboardActivity', 4002),
  (4008, 'CheckinInfoActivity', 'Өрөөний төлөв', 'CheckinInfoActivity', 4002),
  (4009, 'ReceptionDashboard', 'Ресепшний хяналт', 'Views.ReceptionDashboardActivity', 4002),
  (4010, 'Service', 'Үйлчилгээ', NULL, NULL),
  (4011, 'RoomServiceList', 'Өрөөний үйлчилгээ', 'RoomServiceListActivity', 4010),
  (4012, 'MinibarServiceList', 'Минибар', 'MinibarServiceListActivity', 4010),
  (4013, 'LaundryList', 'Угаалга', 'LaundryListActivity', 4010),
  (4014, 'RoomServiceDocumentList', 'Өрөөний үйлчилгээний баримтууд', 'RoomServiceDocumentListActivity', 4010),
  (4015, 'MinibarDocumentList', 'Минибарын баримтууд', 'MinibarDocumentListActivity', 4010),
  (4016, 'LaundryDocumentList', 'Угаалгын баримтууд', 'LaundryDocumentListActivity', 4010),
  (4017, 'RoomServiceListByService', 'Өрөөний үйлчилгээ үйлчилгээгээр', 'RoomServiceListActivityByService', 4010),
  (4018, 'MinibarListByItem', 'Минибар бараагаар', 'MinibarListActivityByItem', 4010),
  (4019, 'LaundryListByService', 'Угаалга үйлчилгээгээр', 'LaundryListActivityByService', 4010),
  (4020, 'HouseKeeping', 'Цэвэрлэгээ', NULL, NULL),
  (4021, 'HouseKeepingServiceActivity', 'Цэвэрлэгээний төлөв', 'HouseKeepingServiceActivity', 4020),
  (4022, 'HouseKeepingList', 'Цэвэрлэгээний түүх', 'HouseKeepingListActivity', 4020),
  (4023, 'Dashboard', 'Хяналтын самбар', NULL, NULL),
  (4024, 'MinibarServiceDashboard', 'Минибарын борлуулалт', 'MinibarServiceDashboard', 4023),
  (4025, 'LaundryServiceDashboard', 'Угаалгын борлуулалт', 'LaundryServiceDashboard', 4023),
  (4026, 'RoomServiceDashboard', 'Өрөөний үйлчилгээний борлуулалт', 'RoomServiceDashboard', 4023),
  (4027, 'Top10RoomDashboard', 'Шилдэг 10 өрөө', 'Top10RoomDashboard', 4023),
  (4028, 'SaleByRoomDashboard', 'Өрөөгөөр борлуулалт', 'SaleByRoomDashboard', 4023),
  (4029, 'SaleByDateDashboard', 'Огноогоор борлуулалт', 'SaleByDateDashboard', 4023),
  (4030, 'CountryAndGuestDashboard', 'Улс ба зочин', 'CountryAndGuestDashboard', 4023),
  (4031, 'RoomUsageDashboard', 'Өрөө ашиглалт', 'RoomUsageDashboard', 4023),
  (4032, 'Report', 'Тайлан', NULL, NULL),
  (4033, 'MinibarServiceReport', 'Минибар үйлчилгээний тайлан', 'MinibarServiceReportActivity', 4032),
  (4034, 'LaudnryServiceReport', 'Угаалгын үйлчилгээний тайлан', 'LaundryServiceReportActivity', 4032),
  (4035, 'HotelServiceReport', 'Өрөөний үйлчилгээний тайлан', 'HotelServiceReportActivity', 4032),
  (4036, 'Reference', 'Лавлах', NULL, NULL),
  (4037, 'Room', 'Өрөө', 'RoomListActivity', 4036),
  (4038, 'RoomType', 'Өрөөний төрөл', 'RoomTypeListActivity', 4036),
  (4039, 'RoomStatus', 'Өрөөний төлөв', 'RoomStatusListActivity', 4036),
  (4040, 'HotelBlock', 'Блок', 'HotelBlockListActivity', 4036),
  (4041, 'HotelService', 'Өрөөний үйлчилгээ', 'HotelServiceListActivity', 4036),
  (4042, 'LaundryService', 'Угаалгын үйлчилгээ', 'LaundryServiceListActivity', 4036),
  (4043, 'MiniBar', 'Минибар', 'MiniBarListActivity', 4036),
  (4044, 'Item', 'Бараа', 'ItemListActivity', 4036),
  (4045, 'Bank', 'Банк', 'BankListActivity', 4036),
  (4046, 'PriceChannel', 'Үнийн суваг', 'PriceChannelListActivity', 4036),
  (4047, 'Customer', 'Харилцагч', 'CustomerListActivity', 4036),
  (4048, 'HotelUser', 'Ажилтан', 'UserListActivity', 4036),
  (4049, 'Location', 'Салбар', 'LocationListActivity', 4036),
  (4050, 'RoomServiceDocument', 'Өрөөний үйлчилгээний баримт', 'RoomServiceDocumentActivity', 4010),
  (4051, 'MinibarDocument', 'Минибарын баримт', 'MinibarDocumentActivity', 4010),
  (4052, 'LaundryDocument', 'Угаалгын баримт', 'LaundryDocumentActivity', 4010))
INSERT INTO Menu (PkId, Id, Name, ImageSource, LinkSource, MenuType, ParentPkId, ShowInNavbar, SortedOrder, SystemName,
  ViewOrder, HasSeperator, Status, MenuId)
SELECT PkId, Id, Name, 'ic_list', CASE WHEN Class IS NULL THEN NULL ELSE 'SolmeVik.HotelMobile;SolmeVik.HotelMobile.' || Class END,
       CASE WHEN Class IS NULL THEN 'SubMenu' ELSE 'Form' END, Parent, CASE WHEN Parent IS NULL THEN 'Y' ELSE 'N' END,
       printf('%02d', PkId - 4000), 'HotelMobile', PkId - 4000, 'N', 'Y', PkId
FROM m;

-- Permissions by group (1 Administrators, 2 Users: the reception staff). Everybody sees every menu but the document
-- screens (View) and works the documents (N, E, D on the lists and the document screens); only administrators add,
-- edit and delete reference data and export reports.
WITH p (Permission, PermissionName, Kind) AS (VALUES ('View', 'View', 0), ('N', 'New', 1), ('E', 'Edit', 1),
       ('D', 'Delete', 1), ('Add', 'New', 2), ('Edit', 'Edit', 2), ('Delete', 'Delete', 2), ('EX', 'Export', 3)),
     g (PkId) AS (VALUES (1), (2))
INSERT INTO MenuPermission (UserGroupPkId, MenuPkId, Permission, PermissionName, Status)
SELECT g.PkId, m.PkId, p.Permission, p.PermissionName, 'Y'
FROM Menu m
JOIN p ON (p.Kind = 0 AND m.PkId < 4050) OR (p.Kind = 1 AND (m.Id LIKE '%DocumentList' OR m.PkId >= 4050)) OR (p.Kind = 2 AND m.ParentPkId = 4036) OR (p.Kind = 3 AND m.ParentPkId = 4032)
JOIN g ON g.PkId = 1 OR p.Kind IN (0, 1)
WHERE m.SystemName = 'HotelMobile' AND m.PkId BETWEEN 4001 AND 4099;

-- The app's lookups (code edits): each opens its list screen and fills with a row of ListModelName.
WITH c (Id, Name, List, Model) AS (VALUES
  ('MobileRoom', 'Өрөө', 'RoomListActivity', 'RoomView'),
  ('MobileRoomType', 'Өрөөний төрөл', 'RoomTypeListActivity', 'RoomType'),
  ('MobileRoomStatus', 'Өрөөний төлөв', 'RoomStatusListActivity', 'RoomStatus'),
  ('MobileHotelBlock', 'Блок', 'HotelBlockListActivity', 'HotelBlock'),
  ('MobileLocation', 'Салбар', 'LocationListActivity', 'Location'),
  ('MobileHotelService', 'Үйлчилгээ', 'HotelServiceListActivity', 'HotelService'),
  ('MobileItem', 'Бараа', 'ItemListActivity', 'Item'),
  ('MobileBank', 'Банк', 'BankListActivity', 'Bank'),
  ('MobilePriceChannel', 'Үнийн суваг', 'PriceChannelListActivity', 'PriceChanel'),
  ('MobileFinanceCustomer', 'Харилцагч', 'CustomerListActivity', 'FinanceCustomerView'))
INSERT INTO CodeEditConfig (Id, Name, EntryAssemblyName, EntryClassName, ListAssemblyName, ListClassName, ListModelName,
  ModelName, SystemName)
SELECT Id, Name, 'SolmeVik.HotelMobile', NULL, 'SolmeVik.HotelMobile', 'SolmeVik.HotelMobile.' || List, Model, Model, 'HotelMobile'
FROM c;

-- Locations (the hotel's branches) and their blocks and floors.
CREATE TABLE Location (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, PricePolicePkId INTEGER, WarehousePkId INTEGER, Status TEXT);
INSERT INTO Location VALUES (1, 'UB', 'Төв салбар', 1, 1, 'Y'), (2, 'TRL', 'Тэрэлж салбар', 1, 2, 'Y');

CREATE TABLE HotelBlock (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, LocationPkId INTEGER, LocationId TEXT, Status TEXT);
INSERT INTO HotelBlock VALUES (1, 'A', 'А блок', 1, 'UB', 'Y'), (2, 'T', 'Тэрэлж блок', 2, 'TRL', 'Y');

CREATE TABLE HotelFloor (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT);
INSERT INTO HotelFloor VALUES (1, '1', '1 давхар'), (2, '2', '2 давхар');

-- Room types: the price a night (VAT in it), an added person, an added bed, a half day (late check-out).
CREATE TABLE RoomType (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Price DECIMAL, GuestMinQty INTEGER, GuestMaxQty INTEGER,
  RoomQty INTEGER, AddBedPrice DECIMAL, AddPersonPrice DECIMAL, AddPersonHalfRoomPrice DECIMAL, HalfRoomPrice DECIMAL,
  ItemPkId INTEGER, ItemId TEXT, BedQty INTEGER, Square DECIMAL, Description TEXT, Status TEXT);
INSERT INTO RoomType VALUES
  (1, 'STD', 'Стандарт', 150000, 1, 2, 4, 30000, 40000, 20000, 75000, NULL, 'ROOM-STD', 1, 24, 'Нэг том ортой', 'Y'),
  (2, 'LUX', 'Люкс', 300000, 1, 3, 2, 50000, 60000, 30000, 150000, NULL, 'ROOM-LUX', 2, 48, 'Зочны өрөөтэй', 'Y');

-- A room's state: E empty, F with guests (worked out from the check-ins in RoomView), R under repair.
CREATE TABLE RoomStatus (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, IsSystem TEXT, Status TEXT);
INSERT INTO RoomStatus VALUES (1, 'E', 'Сул', 'Y', 'Y'), (2, 'F', 'Зочинтой', 'Y', 'Y'), (3, 'R', 'Засвартай', 'N', 'Y');

-- Housekeeping: C cleaned (1), D dirty (2), P cleaning started (3).
CREATE TABLE HouseKeepingStatus (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT);
INSERT INTO HouseKeepingStatus VALUES (1, 'C', 'Цэвэрлэсэн'), (2, 'D', 'Бохир'), (3, 'P', 'Цэвэрлэж байгаа');

CREATE TABLE Room (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, HotelBlockPkId INTEGER, HotelFloorPkId INTEGER,
  RoomTypePkId INTEGER, RoomStatusPkId INTEGER, HouseKeepingStatusPkId INTEGER, WarehousePkId INTEGER,
  CostAccountPkId INTEGER, Price DECIMAL, GuestMinQty INTEGER, GuestMaxQty INTEGER, AddPersonPrice DECIMAL,
  AddBedPrice DECIMAL, HalfRoomPrice DECIMAL, AddPersonHalfRoomPrice DECIMAL, Status TEXT);
WITH r (PkId, Id, Block, Floor, Type, HouseKeeping) AS (VALUES (1, '101', 1, 1, 1, 1), (2, '102', 1, 1, 1, 2),
       (3, '103', 1, 1, 2, 1), (4, '201', 1, 2, 1, 3), (5, '202', 1, 2, 2, 1), (6, 'T01', 2, 1, 1, 1))
INSERT INTO Room (PkId, Id, Name, HotelBlockPkId, HotelFloorPkId, RoomTypePkId, RoomStatusPkId, HouseKeepingStatusPkId,
  WarehousePkId, CostAccountPkId, Price, GuestMinQty, GuestMaxQty, AddPersonPrice, AddBedPrice, HalfRoomPrice,
  AddPersonHalfRoomPrice, Status)
SELECT r.PkId, r.Id, 'Өрөө ' || r.Id, r.Block, r.Floor, t.PkId, 1, r.HouseKeeping, r.Block, 1, t.Price, t.GuestMinQty,
       t.GuestMaxQty, t.AddPersonPrice, t.AddBedPrice, t.HalfRoomPrice, t.AddPersonHalfRoomPrice, 'Y'
FROM r
JOIN RoomType t ON t.PkId = r.Type;

-- Who changed a room's housekeeping state and when (SetHouseKeepingStatus closes the open row and opens one).
CREATE TABLE HouseKeepingStatusInfo (PkId INTEGER PRIMARY KEY, RoomPkId INTEGER, CurrentHouseKeepingStatusPkId INTEGER,
  BeginDate TEXT, EndDate TEXT, UserPkId INTEGER, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
WITH h (PkId, Room, Status, Began, Ended) AS (VALUES (1, 1, 3, '-26 hours', '-25 hours'), (2, 1, 1, '-25 hours', NULL),
       (3, 2, 2, '-3 hours', NULL), (4, 4, 3, '-30 minutes', NULL))
INSERT INTO HouseKeepingStatusInfo (PkId, RoomPkId, CurrentHouseKeepingStatusPkId, BeginDate, EndDate, UserPkId, CreatedBy, CreatedDate)
SELECT PkId, Room, Status, datetime('now', 'localtime', Began), CASE WHEN Ended IS NULL THEN NULL ELSE datetime('now', 'localtime', Ended) END,
       2, 'user', datetime('now', 'localtime', Began)
FROM h;
UPDATE HouseKeepingStatusInfo SET BeginDate = replace(BeginDate, ' ', 'T'), EndDate = replace(EndDate, ' ', 'T'),
  CreatedDate = replace(CreatedDate, ' ', 'T');

-- Price channels and the room prices they give by room type, from BeginDate, on some week days or in a season
-- (GetRoomTotalAmount takes a day's row of its week day first, else the latest row without week days; a row of a season
-- counts only when the season holds the check-in date; without a row, the room's own price).
CREATE TABLE PriceChanel (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Status TEXT);
INSERT INTO PriceChanel VALUES (1, 'WEB', 'Вэбсайт', 'Y'), (2, 'AGENT', 'Аяллын агент', 'Y');

CREATE TABLE Season (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, BeginMonth INTEGER, BeginDay INTEGER, EndMonth INTEGER,
  EndDay INTEGER, DayQty INTEGER, Status TEXT);
INSERT INTO Season VALUES (1, 'SUMMER', 'Зуны улирал', 6, 1, 8, 31, 92, 'Y'), (2, 'YEAR', 'Бүтэн жил', 1, 1, 12, 31, 365, 'Y');

CREATE TABLE PriceChanelRoom (PkId INTEGER PRIMARY KEY, SeasonPkId INTEGER, SeasonId TEXT, SeasonName TEXT,
  PricePolicePkId INTEGER, PricePoliceId TEXT, PricePoliceName TEXT, RoomTypePkId INTEGER, RoomTypeId TEXT, RoomTypeName TEXT,
  BeginDate TEXT, RoomPrice DECIMAL, GuestAddPrice DECIMAL, BedAddPrice DECIMAL, HalfRoomPrice DECIMAL,
  AddPersonHalfRoomPrice DECIMAL, DayOfWeek TEXT, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO PriceChanelRoom (PkId, SeasonPkId, PricePolicePkId, RoomTypePkId, BeginDate, RoomPrice, GuestAddPrice,
  BedAddPrice, HalfRoomPrice, AddPersonHalfRoomPrice, DayOfWeek, Status) VALUES
  -- the website: standard rooms 140 000 a night; deluxe 280 000, at week ends 320 000
  (1, NULL, 1, 1, '2020-01-01T00:00:00', 140000, 35000, 25000, 70000, 17500, NULL, 'Y'),
  (2, NULL, 1, 2, '2020-01-01T00:00:00', 280000, 50000, 40000, 140000, 25000, NULL, 'Y'),
  (3, NULL, 1, 2, '2020-01-01T00:00:00', 320000, 50000, 40000, 160000, 25000, 'Saturday,Sunday', 'Y'),
  -- the agent: standard rooms 130 000 all year, 170 000 in the summer season
  (4, 2, 2, 1, '2020-01-01T00:00:00', 130000, 30000, 20000, 65000, 15000, NULL, 'Y'),
  (5, 1, 2, 1, '2021-01-01T00:00:00', 170000, 30000, 20000, 85000, 15000, NULL, 'Y');

-- Customers (a check-in's company, a loan's debtor) and banks.
CREATE TABLE FinanceCustomerView (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, LastName TEXT, RegistryNumber TEXT,
  Mobile TEXT, Email TEXT, ActiveStatus TEXT, ApEndAmt DECIMAL, ArEndAmt DECIMAL);
INSERT INTO FinanceCustomerView VALUES (1, 'C001', 'Номин Трейд ХХК', NULL, '2765432', '99112233', NULL, 'Y', 0, 150000),
                                       (2, 'C002', 'Монгол Тур ХХК', NULL, '5011223', '88001122', NULL, 'Y', 0, 0);

-- Banks: the Bank rows of 21_invoice.sql (1 KHAN, 2 GOLOMT).

-- Hotel services by type: 1 laundry, 2 room service (6, the room itself, is in neither list).
CREATE TABLE HotelService (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Price DECIMAL, HotelServiceTypePkId INTEGER,
  HotelServiceGroupPkId INTEGER, Status TEXT);
INSERT INTO HotelService VALUES (1, 'L01', 'Цамц угаах', 5000, 1, NULL, 'Y'), (2, 'L02', 'Костюм цэвэрлэх', 8000, 1, NULL, 'Y'),
  (3, 'R01', 'Өглөөний цай өрөөнд', 25000, 2, NULL, 'Y'), (4, 'R02', 'Такси дуудах', 10000, 2, NULL, 'Y'),
  (5, 'ROOM', 'Өрөөний төлбөр', 0, 6, NULL, 'Y');

-- The minibar: the framework's items (the restaurant's drinks among them) in the unit measure, and what a room type's
-- minibar holds.
ALTER TABLE Item ADD COLUMN MeasurePkId INTEGER DEFAULT 1;
ALTER TABLE Item ADD COLUMN InventoryAccountPkId INTEGER DEFAULT 1;
CREATE TABLE MiniBar (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, RoomTypePkId INTEGER, ItemPkId INTEGER, ItemId TEXT,
  ItemName TEXT, Qty INTEGER, SalePrice DECIMAL, Amount DECIMAL, Status TEXT);
WITH m (PkId, Id, Name, Type, Item, Qty) AS (VALUES (1, 'MB-STD', 'Стандарт минибар', 1, 'D003', 2),
       (2, 'MB-LUX', 'Люкс минибар', 2, 'D004', 4))
INSERT INTO MiniBar (PkId, Id, Name, RoomTypePkId, ItemPkId, ItemId, ItemName, Qty, SalePrice, Amount, Status)
SELECT m.PkId, m.Id, m.Name, m.Type, i.PkId, i.Id, i.Name, m.Qty, i.SalePrice, i.SalePrice * m.Qty, 'Y'
FROM m
JOIN Item i ON i.Id = m.Item;

-- The hotel's staff: the framework's users, at the head office.
CREATE VIEW HotelUserView AS
SELECT u.PkId, u.Id, u.Name, u.UserGroupPkId, u.Sequence, u.IsLocked, u.IsNeverExpire, u.ExpireDate, u.Status,
       1 AS LocationPkId, 'Төв салбар' AS LocationName
FROM [User] u;

-- The guests' countries: the HR data's Country rows (its table is made after this file; 1 MN) and the foreign guests'.
CREATE VIEW GuestCountry AS
SELECT Id, Name FROM Country UNION ALL SELECT 'JP', 'Япон' UNION ALL SELECT 'US', 'АНУ';

-- Bookings (ApproveStatus N new, A approved, U cancelled, C done) and their guests: 0001 waits for today's check-in to
-- room 102 (two guests, the second an added person), 0002 for tomorrow's to room 202.
CREATE TABLE BookingHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentNumber TEXT, DocumentDate TEXT,
  DocumentType TEXT, DocumentDesc TEXT, CustomerPkId INTEGER, RoomTypePkId INTEGER, RoomPkId INTEGER, GroupPkId INTEGER,
  PricePolicePkId INTEGER, LocationPkId INTEGER, BookingDate TEXT, CheckInDate TEXT, CheckOutDate TEXT, CheckInTime TEXT,
  CheckOutTime TEXT, GuestQty INTEGER, ChildQty INTEGER, BedQty INTEGER, DayQty INTEGER, RoomAmount DECIMAL,
  BedAddAmount DECIMAL, TotalAmount DECIMAL, ApproveStatus TEXT, HasHalfRoomPrice TEXT, ReceiptionPkId INTEGER, Status TEXT);
CREATE TABLE BookingLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentType TEXT,
  GuestPkId INTEGER, GuestId TEXT, CountryPkId INTEGER, CountryId TEXT, ParentName TEXT, Name TEXT, Gender TEXT,
  Passport TEXT, RegisterNumber TEXT, PhoneNumber TEXT, Email TEXT, CheckInDate TEXT, CheckOutDate TEXT, DayQty INTEGER,
  HasAdditionalBed TEXT, IsAddPerson TEXT, IsChild TEXT, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT,
  ModifiedDate TEXT);

-- Check-ins (IsActive Y while the guests are in), their guests, and the service documents of their rooms.
CREATE TABLE CheckInHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentNumber TEXT, DocumentDate TEXT,
  DocumentType TEXT, DocumentDesc TEXT, ReceiptionPkId INTEGER, BookingDocumentPkId INTEGER, BookingDocumentNumber TEXT,
  CustomerPkId INTEGER, RoomTypePkId INTEGER, RoomPkId INTEGER, CurrentRoomPkId INTEGER, CheckInDate TEXT,
  CheckOutDate TEXT, CheckInTime TEXT, CheckOutTime TEXT, PricePolicePkId INTEGER, GuestQty INTEGER, ChildQty INTEGER,
  BedQty INTEGER, DayQty INTEGER, POSId TEXT, RoomAmount DECIMAL, AddBedAmount DECIMAL, ServiceAmount DECIMAL,
  VatAmount DECIMAL, CityTaxAmount DECIMAL, DiscountType TEXT, RoomDiscountAmount DECIMAL, ServiceDiscountAmount DECIMAL,
  TotalDiscountAmount DECIMAL, BaseTotalAmount DECIMAL, TotalAmountNonVat DECIMAL, TotalAmount DECIMAL,
  ServiceChargeAmount DECIMAL, RoomServiceChargeAmount DECIMAL, IsActive TEXT, HasHalfRoomPrice TEXT, HalfRoomAmount DECIMAL,
  ReceiptionCheckInTime TEXT, ReceiptionCheckOutTime TEXT, CheckInUserPkId INTEGER, CheckOutUserPkId INTEGER,
  IsExpense TEXT, IsFreeVat TEXT, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE CheckInGuestLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentType TEXT,
  GuestPkId INTEGER, GuestId TEXT, CountryPkId INTEGER, CountryId TEXT, ParentName TEXT, Name TEXT, Gender TEXT,
  Passport TEXT, RegisterNumber TEXT, PhoneNumber TEXT, Email TEXT, HasAdditionalBed TEXT, IsAddPerson TEXT, IsChild TEXT,
  CheckInDate TEXT, CheckOutDate TEXT, DayQty INTEGER, ReceiptionCheckInTime TEXT, ReceiptionCheckOutTime TEXT,
  IsActive TEXT, GuestNote TEXT, CheckInUserPkId INTEGER, CheckOutUserPkId INTEGER, Status TEXT, CreatedBy TEXT,
  CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE ServiceDocument (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentNumber TEXT, DocumentDate TEXT,
  DocumentType TEXT, DocumentDesc TEXT, RoomId TEXT, RoomPkId INTEGER, CheckInHeaderPkId INTEGER, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE RoomServiceLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentType TEXT,
  DocumentDesc TEXT, DocumentNumber TEXT, HotelServicePkId INTEGER, HotelServiceId TEXT, HotelServiceName TEXT,
  HotelServiceTypePkId INTEGER, RoomPkId INTEGER, CheckInHeaderPkId INTEGER, Price DECIMAL, Qty DECIMAL, Amount DECIMAL,
  Rate DECIMAL, AmountFc DECIMAL, DiscountPercent DECIMAL, DiscountAmount DECIMAL, BaseAmount DECIMAL, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE MinibarLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentType TEXT,
  RoomPkId INTEGER, CheckInHeaderPkId INTEGER, ItemPkId INTEGER, ItemId TEXT, ItemName TEXT, Price DECIMAL, Qty DECIMAL,
  Amount DECIMAL, Rate DECIMAL, AmountFc DECIMAL, DiscountPercent DECIMAL, DiscountAmount DECIMAL, BaseAmount DECIMAL,
  MeasurePkId INTEGER, WarehousePkId INTEGER, AccountPkId INTEGER, CostAccountPkId INTEGER, Status TEXT, CreatedBy TEXT,
  CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE LaundryLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentType TEXT,
  DocumentNumber TEXT, DocumentDesc TEXT, HotelServicePkId INTEGER, HotelServiceId TEXT, HotelServiceName TEXT,
  Price DECIMAL, Qty DECIMAL, Amount DECIMAL, Note TEXT, CheckInHeaderPkId INTEGER, RoomPkId INTEGER, Rate DECIMAL,
  AmountFc DECIMAL, DiscountPercent DECIMAL, DiscountAmount DECIMAL, BaseAmount DECIMAL, Status TEXT, CreatedBy TEXT, CreatedDate TEXT,
  ModifiedBy TEXT, ModifiedDate TEXT);
-- the minibar's stock out of the room's warehouse
-- (the retail data's InventoryHeader and InventoryLine, with the columns the minibar writes added; the retail's rows
-- get the defaults its screens read)
ALTER TABLE InventoryHeader ADD COLUMN ToWarehousePkId INTEGER;
ALTER TABLE InventoryHeader ADD COLUMN CheckInHeaderPkId INTEGER;
ALTER TABLE InventoryLine ADD COLUMN MeasurePkId INTEGER DEFAULT 1;
ALTER TABLE InventoryLine ADD COLUMN SaleAmtNonVat DECIMAL DEFAULT 0;
ALTER TABLE InventoryLine ADD COLUMN SaleRefundAmtNonVat DECIMAL DEFAULT 0;
CREATE TABLE SaleVoucherLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, CheckInHeaderPkId INTEGER,
  ItemPkId INTEGER, ItemId TEXT, ItemName TEXT, Percent DECIMAL, Amount DECIMAL, UsedAmount DECIMAL, VoucherId TEXT,
  VoucherType TEXT, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
-- Payments of a check-in: C cash (to a cashier), B bank, E loan (to a customer).
CREATE TABLE PaymentHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentNumber TEXT, DocumentDate TEXT,
  DocumentType TEXT, DocumentDesc TEXT, CheckInHeaderPkId INTEGER, PaymentSelection TEXT, RoomPkId INTEGER, RoomId TEXT,
  BookingDocumentPkId INTEGER, BookingDocumentNumber TEXT, PaymentType TEXT, CurrencyPkId INTEGER, Rate DECIMAL,
  CashierPkId INTEGER, BankPkId INTEGER, BankName TEXT, CustomerPkId INTEGER, AmountFC DECIMAL, Amount DECIMAL,
  PaidAmount DECIMAL, PaymentBalance DECIMAL, ReceiptionPkId INTEGER, IsPrePay TEXT, TaxStatus TEXT, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

-- the days around today the rows name: D3, D2, D1 (three, two, one days ago), D0 (today), P1, P2, P3 (days ahead)
CREATE TEMP VIEW Days AS
SELECT date('now', 'localtime', '-3 day') || 'T00:00:00' AS D3, date('now', 'localtime', '-2 day') || 'T00:00:00' AS D2,
       date('now', 'localtime', '-1 day') || 'T00:00:00' AS D1, date('now', 'localtime') || 'T00:00:00' AS D0,
       date('now', 'localtime', '+1 day') || 'T00:00:00' AS P1, date('now', 'localtime', '+2 day') || 'T00:00:00' AS P2,
       date('now', 'localtime', '+3 day') || 'T00:00:00' AS P3;

WITH d (PkId, Day, Type, Number, Description, CreatedBy) AS (VALUES
  (6001, -1, 'BookingDocument', 'BK-0001', 'Өрөөний захиалга', 'admin'),
  (6002, 0, 'BookingDocument', 'BK-0002', 'Өрөөний захиалга', 'admin'),
  (7001, -1, 'CheckInDocument', 'CI-0001', 'Зочин оруулсан', 'admin'),
  (7002, -2, 'CheckInDocument', 'CI-0002', 'Зочин оруулсан', 'admin'),
  (8001, 0, 'PaymentDocument', 'PM-0001', 'Урьдчилгаа төлбөр', 'admin'),
  (8002, -2, 'PaymentDocument', 'PM-0002', 'Банкаар төлсөн', 'admin'),
  (9101, 0, 'RoomServiceDocument', 'RS-0001', 'Өрөөний үйлчилгээ', 'admin'),
  (9102, 0, 'MinibarDocument', 'MB-0001', 'Минибар', 'admin'),
  (9103, 0, 'LaundryDocument', 'LD-0001', 'Угаалга', 'admin'),
  (9104, 0, 'LaundryDocument', 'LD-0002', 'Угаалга', 'user'))
INSERT INTO Document (PkId, DocumentDate, DocumentDesc, DocumentType, Status, DocumentNumber, SystemName, CreatedBy, CreatedDate)
SELECT d.PkId, CASE d.Day WHEN -3 THEN D3 WHEN -2 THEN D2 WHEN -1 THEN D1 ELSE D0 END, d.Description, d.Type, 'U', d.Number,
       'HotelMobile', d.CreatedBy, CASE d.Day WHEN -3 THEN D3 WHEN -2 THEN D2 WHEN -1 THEN D1 ELSE D0 END
FROM Days, d;

INSERT INTO BookingHeader (PkId, DocumentPkId, DocumentNumber, DocumentDate, DocumentType, DocumentDesc, CustomerPkId,
  RoomTypePkId, RoomPkId, PricePolicePkId, LocationPkId, BookingDate, CheckInDate, CheckOutDate, CheckInTime, CheckOutTime,
  GuestQty, ChildQty, BedQty, DayQty, RoomAmount, BedAddAmount, TotalAmount, ApproveStatus, HasHalfRoomPrice, ReceiptionPkId, Status)
SELECT 601, 6001, 'BK-0001', D1, 'BookingDocument', 'Өрөөний захиалга', NULL, 1, 2, 1, 1, D1, D0, P2, '14:00', '12:00',
       2, 0, 0, 2, 350000, 0, 350000, 'A', 'N', 1, 'U' FROM Days
UNION ALL
SELECT 602, 6002, 'BK-0002', D0, 'BookingDocument', 'Өрөөний захиалга', 2, 2, 5, 2, 1, D0, P1, P3, '14:00', '12:00',
       1, 0, 0, 2, 600000, 0, 600000, 'N', 'N', 1, 'U' FROM Days;
INSERT INTO BookingLine (PkId, DocumentPkId, DocumentDate, DocumentType, CountryId, ParentName, Name, Gender, Passport,
  RegisterNumber, PhoneNumber, CheckInDate, CheckOutDate, DayQty, HasAdditionalBed, IsAddPerson, IsChild, Status)
SELECT 611, 6001, D1, 'BookingDocument', 'MN', 'Дорж', 'Болд', 'M', NULL, 'УБ85010112', '99001122', D0, P2, 2, 'N', 'N', 'N', 'U' FROM Days
UNION ALL
SELECT 612, 6001, D1, 'BookingDocument', 'MN', 'Бат', 'Сараа', 'F', NULL, 'УБ88020233', '99003344', D0, P2, 2, 'N', 'Y', 'N', 'U' FROM Days
UNION ALL
SELECT 613, 6002, D0, 'BookingDocument', 'JP', NULL, 'Sato Hiroshi', 'M', 'TK1234567', NULL, NULL, P1, P3, 2, 'N', 'N', 'N', 'U' FROM Days;

-- In the house: 0001 in room 101 (three nights by the website, two guests), 0002 in room 103 (three nights, one guest);
-- their amounts as the check-in works them out (VAT in the price, city tax on the net amount).
INSERT INTO CheckInHeader (PkId, DocumentPkId, DocumentNumber, DocumentDate, DocumentType, DocumentDesc, ReceiptionPkId,
  CustomerPkId, RoomTypePkId, RoomPkId, CurrentRoomPkId, CheckInDate, CheckOutDate, CheckInTime, CheckOutTime,
  PricePolicePkId, GuestQty, ChildQty, BedQty, DayQty, POSId, RoomAmount, AddBedAmount, ServiceAmount, VatAmount,
  CityTaxAmount, DiscountType, RoomDiscountAmount, ServiceDiscountAmount, TotalDiscountAmount, BaseTotalAmount,
  TotalAmountNonVat, TotalAmount, ServiceChargeAmount, RoomServiceChargeAmount, IsActive, HasHalfRoomPrice, HalfRoomAmount,
  CheckInUserPkId, IsExpense, Status, CreatedBy, CreatedDate)
SELECT 701, 7001, 'CI-0001', D1, 'CheckInDocument', 'Зочин оруулсан', 1, 1, 1, 1, 1, D1, P2, '14:00', '12:00', 1, 2, 0, 0, 3,
       'UB', 420000, 0, 0, 38181.82, 3818.18, 'P', 0, 0, 0, 423818.18, 381818.18, 423818.18, 0, 0, 'Y', 'N', 0, 1, 'N', 'U', 'admin', D1
FROM Days
UNION ALL
SELECT 702, 7002, 'CI-0002', D2, 'CheckInDocument', 'Зочин оруулсан', 1, NULL, 2, 3, 3, D2, P1, '15:00', '12:00', 1, 1, 0, 0, 3,
       'UB', 900000, 0, 0, 81818.18, 8181.82, 'P', 0, 0, 0, 908181.82, 818181.82, 908181.82, 0, 0, 'Y', 'N', 0, 1, 'N', 'U', 'admin', D2
FROM Days;
INSERT INTO CheckInGuestLine (PkId, DocumentPkId, DocumentDate, DocumentType, CountryId, ParentName, Name, Gender, Passport,
  RegisterNumber, PhoneNumber, HasAdditionalBed, IsAddPerson, IsChild, CheckInDate, CheckOutDate, DayQty, IsActive, Status)
SELECT 711, 7001, D1, 'CheckInDocument', 'MN', 'Пүрэв', 'Бат', 'M', NULL, 'УБ80051122', '99112200', 'N', 'N', 'N', D1, P2, 3, 'Y', 'U' FROM Days
UNION ALL
SELECT 712, 7001, D1, 'CheckInDocument', 'JP', NULL, 'Tanaka Yuki', 'F', 'TK7654321', NULL, NULL, 'N', 'N', 'N', D1, P2, 3, 'Y', 'U' FROM Days
UNION ALL
SELECT 721, 7002, D2, 'CheckInDocument', 'US', NULL, 'John Smith', 'M', 'US5550001', NULL, NULL, 'N', 'N', 'N', D2, P1, 3, 'Y', 'U' FROM Days;

-- Paid so far: 200 000 in cash for 0001 (today), 500 000 by bank for 0002.
INSERT INTO PaymentHeader (PkId, DocumentPkId, DocumentNumber, DocumentDate, DocumentType, DocumentDesc, CheckInHeaderPkId,
  PaymentSelection, RoomPkId, RoomId, PaymentType, CurrencyPkId, Rate, CashierPkId, BankPkId, BankName, CustomerPkId,
  AmountFC, Amount, PaidAmount, PaymentBalance, ReceiptionPkId, IsPrePay, TaxStatus, Status, CreatedBy, CreatedDate)
SELECT 801, 8001, 'PM-0001', D0, 'PaymentDocument', 'Урьдчилгаа төлбөр', 701, 'M', 1, '101', 'C', 1, 1, 1, NULL, NULL, NULL,
       200000, 200000, 200000, 423818.18, 1, 'Y', 'N', 'U', 'admin', D0 FROM Days
UNION ALL
SELECT 802, 8002, 'PM-0002', D2, 'PaymentDocument', 'Банкаар төлсөн', 702, 'M', 3, '103', 'B', 1, 1, NULL, 1, 'Хаан банк', NULL,
       500000, 500000, 500000, 908181.82, 1, 'N', 'N', 'U', 'admin', D2 FROM Days;

-- Today's services: breakfast to 101 twice, two colas and a water from its minibar, shirts and a suit to the laundry.
WITH s (PkId, Room) AS (VALUES (9101, 1), (9102, 1), (9103, 3), (9104, 1))
INSERT INTO ServiceDocument (PkId, DocumentPkId, DocumentNumber, DocumentDate, DocumentType, DocumentDesc, RoomId, RoomPkId,
  CheckInHeaderPkId, Status, CreatedBy, CreatedDate)
SELECT d.PkId, d.PkId, d.DocumentNumber, d.DocumentDate, d.DocumentType, d.DocumentDesc, r.Id, r.PkId, c.PkId, 'U', d.CreatedBy, d.CreatedDate
FROM Document d
JOIN s ON s.PkId = d.PkId
JOIN Room r ON r.PkId = s.Room
JOIN CheckInHeader c ON c.CurrentRoomPkId = r.PkId AND c.IsActive = 'Y';
INSERT INTO RoomServiceLine (PkId, DocumentPkId, DocumentDate, DocumentType, DocumentNumber, HotelServicePkId, HotelServiceId,
  HotelServiceName, HotelServiceTypePkId, RoomPkId, CheckInHeaderPkId, Price, Qty, Amount, Rate, BaseAmount, DiscountPercent,
  DiscountAmount, Status, CreatedBy, CreatedDate)
SELECT 901, s.DocumentPkId, s.DocumentDate, s.DocumentType, s.DocumentNumber, h.PkId, h.Id, h.Name, h.HotelServiceTypePkId,
       s.RoomPkId, s.CheckInHeaderPkId, h.Price, 2, h.Price * 2, 1, h.Price * 2, 0, 0, 'U', s.CreatedBy, s.CreatedDate
FROM ServiceDocument s JOIN HotelService h ON h.Id = 'R01' WHERE s.PkId = 9101;
WITH l (PkId, Item, Qty) AS (VALUES (902, 'D003', 2), (903, 'D004', 1))
INSERT INTO MinibarLine (PkId, DocumentPkId, DocumentDate, DocumentType, RoomPkId, CheckInHeaderPkId, ItemPkId, ItemId,
  ItemName, Price, Qty, Amount, Rate, BaseAmount, DiscountPercent, DiscountAmount, MeasurePkId, WarehousePkId, AccountPkId,
  CostAccountPkId, Status, CreatedBy, CreatedDate)
SELECT l.PkId, s.DocumentPkId, s.DocumentDate, s.DocumentType, s.RoomPkId, s.CheckInHeaderPkId, i.PkId, i.Id, i.Name,
       i.SalePrice, l.Qty, i.SalePrice * l.Qty, 1, i.SalePrice * l.Qty, 0, 0, 1, 1, 1, 1, 'U', s.CreatedBy, s.CreatedDate
FROM ServiceDocument s, l JOIN Item i ON i.Id = l.Item
WHERE s.PkId = 9102;
INSERT INTO InventoryHeader (PkId, DocumentPkId, DocumentDate, DocumentNumber, DocumentDesc, DocumentType, WarehousePkId,
  ToWarehousePkId, CheckInHeaderPkId, Status, CreatedBy, CreatedDate)
SELECT 904, DocumentPkId, DocumentDate, DocumentNumber, 'Минибар', DocumentType, 1, 1, CheckInHeaderPkId, 'U', CreatedBy, CreatedDate
FROM ServiceDocument WHERE PkId = 9102;
INSERT INTO InventoryLine (DocumentPkId, DocumentDate, DocumentType, ItemPkId, MeasurePkId, WarehousePkId, AccountPkId,
  CostAccountPkId, OppAccountPkId, UnitCost, IsDebit, InQty, OutQty, InAmt, OutAmt, SaleAmtNonVat, SaleRefundAmtNonVat, Status)
SELECT DocumentPkId, DocumentDate, DocumentType, ItemPkId, 1, 1, 1, 1, 1, Price, 'N', 0, Qty, 0, 0, 0, 0, 'U'
FROM MinibarLine WHERE DocumentPkId = 9102;
WITH l (PkId, Doc, Service, Qty) AS (VALUES (905, 9103, 'L01', 3), (906, 9104, 'L02', 1))
INSERT INTO LaundryLine (PkId, DocumentPkId, DocumentDate, DocumentType, DocumentNumber, HotelServicePkId, HotelServiceId,
  HotelServiceName, Price, Qty, Amount, CheckInHeaderPkId, RoomPkId, Rate, BaseAmount, DiscountPercent, DiscountAmount, Status,
  CreatedBy, CreatedDate)
SELECT l.PkId, s.DocumentPkId, s.DocumentDate, s.DocumentType, s.DocumentNumber, h.PkId, h.Id, h.Name, h.Price, l.Qty,
       h.Price * l.Qty, s.CheckInHeaderPkId, s.RoomPkId, 1, h.Price * l.Qty, 0, 0, 'U', s.CreatedBy, s.CreatedDate
FROM ServiceDocument s JOIN l ON l.Doc = s.PkId
JOIN HotelService h ON h.Id = l.Service;

-- A check-in's services by type (MiniBar, RoomService, Laundry), as the check-in and check-out screens read them.
CREATE VIEW ServiceAmountLine AS
SELECT CheckInHeaderPkId * 10 + 1 AS PkId, CheckInHeaderPkId, RoomPkId, 'MiniBar' AS ServiceType, SUM(Amount) AS TotalAmount, 'U' AS Status
FROM MinibarLine GROUP BY CheckInHeaderPkId, RoomPkId
UNION ALL
SELECT CheckInHeaderPkId * 10 + 2, CheckInHeaderPkId, RoomPkId, 'RoomService', SUM(Amount), 'U'
FROM RoomServiceLine GROUP BY CheckInHeaderPkId, RoomPkId
UNION ALL
SELECT CheckInHeaderPkId * 10 + 3, CheckInHeaderPkId, RoomPkId, 'Laundry', SUM(Amount), 'U'
FROM LaundryLine GROUP BY CheckInHeaderPkId, RoomPkId;

-- The service documents' lines, one kind of row for the three (MiniBar items, RoomService and Laundry services), with
-- their document, room, room type and location: what the service lists, reports and dashboards read.
CREATE VIEW ServiceLineView AS
SELECT l.PkId, l.DocumentPkId, d.DocumentNumber, d.DocumentDate, d.DocumentType, d.DocumentDesc, l.ServiceType,
       l.CheckInHeaderPkId, l.RoomPkId, r.Id AS RoomId, r.Name AS RoomName, r.RoomTypePkId, t.Name AS RoomTypeName,
       b.PkId AS HotelBlockPkId, b.Name AS HotelBlockName, b.LocationPkId, o.Name AS LocationName, l.ItemPkId,
       l.HotelServicePkId, l.ItemId, l.ItemName, l.ItemName AS HotelServiceName, l.Price, l.Qty, l.Amount,
       l.DiscountAmount, d.CreatedBy, d.CreatedDate
FROM (SELECT PkId, DocumentPkId, 'MiniBar' AS ServiceType, CheckInHeaderPkId, RoomPkId, ItemPkId, NULL AS HotelServicePkId,
             ItemId, ItemName, Price, Qty, Amount, DiscountAmount FROM MinibarLine
      UNION ALL
      SELECT PkId, DocumentPkId, 'RoomService', CheckInHeaderPkId, RoomPkId, NULL, HotelServicePkId, HotelServiceId,
             HotelServiceName, Price, Qty, Amount, DiscountAmount FROM RoomServiceLine
      UNION ALL
      SELECT l.PkId, l.DocumentPkId, 'Laundry', l.CheckInHeaderPkId, l.RoomPkId, NULL, l.HotelServicePkId, h.Id, h.Name,
             l.Price, l.Qty, l.Amount, l.DiscountAmount FROM LaundryLine l LEFT JOIN HotelService h ON h.PkId = l.HotelServicePkId) l
JOIN Document d ON d.PkId = l.DocumentPkId
LEFT JOIN Room r ON r.PkId = l.RoomPkId
LEFT JOIN RoomType t ON t.PkId = r.RoomTypePkId
LEFT JOIN HotelBlock b ON b.PkId = r.HotelBlockPkId
LEFT JOIN Location o ON o.PkId = b.LocationPkId;

-- A check-in's bill to date: the room and its services with their taxes (as the check-in's own rule: VAT in the amount,
-- city tax on the net amount on top) and what was paid.
CREATE VIEW CheckInBill AS
SELECT c.PkId AS CheckInHeaderPkId, c.RoomAmount + IFNULL(c.AddBedAmount, 0) + IFNULL(c.HalfRoomAmount, 0) AS RoomAmount,
       IFNULL(s.Amount, 0) AS ServiceAmount, b.Amount, b.VatAmount, round((b.Amount - b.VatAmount) * t.City / 100.0, 2) AS CityTaxAmount,
       b.Amount + round((b.Amount - b.VatAmount) * t.City / 100.0, 2) AS TotalAmount, IFNULL(p.Amount, 0) AS PaidAmount
FROM CheckInHeader c
LEFT JOIN (SELECT CheckInHeaderPkId, SUM(TotalAmount) AS Amount FROM ServiceAmountLine GROUP BY CheckInHeaderPkId) s ON s.CheckInHeaderPkId = c.PkId
LEFT JOIN (SELECT CheckInHeaderPkId, SUM(Amount) AS Amount FROM PaymentHeader WHERE IFNULL(Status, 'U') <> 'D' GROUP BY CheckInHeaderPkId) p
  ON p.CheckInHeaderPkId = c.PkId
JOIN (SELECT (SELECT CAST(Value AS REAL) FROM Configuration WHERE Id = 'VatPercent' AND SystemName = 'HotelMobile') AS Vat,
             (SELECT CAST(Value AS REAL) FROM Configuration WHERE Id = 'CityTaxPercent' AND SystemName = 'HotelMobile') AS City) t
JOIN (SELECT c2.PkId, c2.RoomAmount + IFNULL(c2.AddBedAmount, 0) + IFNULL(c2.HalfRoomAmount, 0) + IFNULL(s2.Amount, 0) AS Amount,
             round((c2.RoomAmount + IFNULL(c2.AddBedAmount, 0) + IFNULL(c2.HalfRoomAmount, 0) + IFNULL(s2.Amount, 0))
                   * (SELECT CAST(Value AS REAL) FROM Configuration WHERE Id = 'VatPercent' AND SystemName = 'HotelMobile')
                   / (100 + (SELECT CAST(Value AS REAL) FROM Configuration WHERE Id = 'VatPercent' AND SystemName = 'HotelMobile')), 2) AS VatAmount
      FROM CheckInHeader c2
      LEFT JOIN (SELECT CheckInHeaderPkId, SUM(TotalAmount) AS Amount FROM ServiceAmountLine GROUP BY CheckInHeaderPkId) s2
        ON s2.CheckInHeaderPkId = c2.PkId) b ON b.PkId = c.PkId;

-- The rooms as the app lists them: with their block, floor, type, location, the check-in in them (RoomStatus F, else E)
-- and their last housekeeping change (who, when).
CREATE VIEW RoomView AS
SELECT r.PkId, r.Id, r.Name, r.HotelBlockPkId, r.HotelFloorPkId, r.RoomTypePkId,
       CASE WHEN c.PkId IS NULL THEN r.RoomStatusPkId ELSE 2 END AS RoomStatusPkId, r.HouseKeepingStatusPkId,
       c.PkId AS CheckInHeaderPkId, r.WarehousePkId, r.CostAccountPkId, r.Price, r.GuestMinQty, r.GuestMaxQty,
       r.AddPersonPrice, r.AddBedPrice, r.HalfRoomPrice, r.AddPersonHalfRoomPrice,
       CASE WHEN c.PkId IS NULL THEN 'E' ELSE 'F' END AS RoomStatus, b.Name AS HotelBlockName, f.Name AS HotelFloorName,
       t.Name AS RoomTypeName, s.Name AS RoomStatusName, k.Name AS HouseKeepingStatusName, k.Id AS HouseKeepingStatus,
       b.LocationPkId, l.Id AS LocationId, l.Name AS LocationName, u.Id AS HouseKeeperId, u.Name AS HouseKeeperName,
       i.BeginDate, i.EndDate, u.Name AS CleanedBy, r.Status
FROM Room r
LEFT JOIN HotelBlock b ON b.PkId = r.HotelBlockPkId
LEFT JOIN HotelFloor f ON f.PkId = r.HotelFloorPkId
LEFT JOIN RoomType t ON t.PkId = r.RoomTypePkId
LEFT JOIN Location l ON l.PkId = b.LocationPkId
LEFT JOIN CheckInHeader c ON c.CurrentRoomPkId = r.PkId AND c.IsActive = 'Y'
LEFT JOIN RoomStatus s ON s.PkId = CASE WHEN c.PkId IS NULL THEN r.RoomStatusPkId ELSE 2 END
LEFT JOIN HouseKeepingStatus k ON k.PkId = r.HouseKeepingStatusPkId
LEFT JOIN HouseKeepingStatusInfo i ON i.PkId = (SELECT MAX(PkId) FROM HouseKeepingStatusInfo WHERE RoomPkId = r.PkId)
LEFT JOIN [User] u ON u.PkId = i.UserPkId;

DROP VIEW Days;
