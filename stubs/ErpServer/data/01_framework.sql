-- The framework's tables (named like the entities, columns like their properties) and a few plain rows.
-- Users: admin / admin (group Administrators), user / user (group Users), locked / locked (locked).

-- User groups form one tree under a single root (the group list is a tree: ParentPkId, one group without a parent).
CREATE TABLE UserGroup (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, ParentPkId INTEGER, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO UserGroup (PkId, Id, Name, ParentPkId, Status) VALUES
  (1, 'ADMIN', 'Administrators', 3, 'Y'), (2, 'USER', 'Users', 3, 'Y'), (3, 'ALL', 'Бүх хэрэглэгч', NULL, 'Y');

CREATE TABLE [User] (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Password TEXT, EncryptedPassword TEXT, Status TEXT,
  Picture TEXT, UserGroupPkId INTEGER, IsLocked TEXT, IsNeverExpire TEXT, ExpireDate TEXT, AuthFailedCount INTEGER DEFAULT 0,
  PwdFailedCount INTEGER DEFAULT 0, Sequence INTEGER DEFAULT 0,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO [User] (PkId, Id, Name, Password, Status, Picture, UserGroupPkId, IsLocked, IsNeverExpire, Sequence) VALUES
  (1, 'admin', 'Administrator', 'admin', 'Y', 'iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGPQytsCAAISAU0+l5JuAAAAAElFTkSuQmCC', 1, 'N', 'Y', 1),
  (2, 'user', 'Bat Dorj', 'user', 'Y', NULL, 2, 'N', 'Y', 2),
  (3, 'locked', 'Locked User', 'locked', 'Y', NULL, 2, 'Y', 'Y', 3);

-- Menus and permissions: how a product's menus are kept (an app's data adds its own the same way).
-- * A menu belongs to one product (SystemName); Id is what a screen reads its permissions by (its ActivityId; the info
--   lists drop the "List" of theirs: UserList reads User). LinkSource "Assembly;Class" names the screen it opens.
-- * PkIds: the n-th product (HREmployeeMobile 1, InvoiceMobile 2, RetailMobile 3, HotelMobile 4, RestaurantPOSMobile 5)
--   keeps the shared screens' menus below at 100n + 80..99, and its app's own menus at 1000n + 1.. (5001...).
-- * The main screen's navigation lists the top-level menus (no ParentPkId) with ShowInNavbar Y on which the user's group
--   has any permission, by ViewOrder; the first whose LinkSource is a fragment or a BaseLayout (HomeMenuViewFragment)
--   opens inside the main screen. The shared Home comes at ViewOrder 80, after an app's own (ViewOrder below 80).
-- * Home's tiles are its child menus with a permission ending in ViewTile; a MenuType SubMenu tile opens SubMenuActivity,
--   which lists the sub menu's children with a permission ending in View (as tiles when the group has ChildTile on the
--   sub menu, else as a list).
-- * The permission codes the screens check: info lists and entry forms Add, Edit, Delete; document screens N, E, D, P
--   (PermissionValue); reports EX (Excel and PDF export).
CREATE TABLE Menu (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, ImageSource TEXT, LinkSource TEXT, MenuType TEXT,
  ParentPkId INTEGER, ResourceType TEXT, ShowInNavbar TEXT, SortedOrder TEXT, SystemName TEXT, ViewOrder INTEGER,
  HasSeperator TEXT, Status TEXT, Visible INTEGER DEFAULT 1, MenuId INTEGER, MenuCount INTEGER DEFAULT 0,
  ShowMenuCount INTEGER DEFAULT 0, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
-- the shared screens (012) in every product's menu: Home, with the Administration sub menu (users, user groups) and
-- the other shared screens as its tiles
WITH System (SystemName, Base) AS (VALUES ('HREmployeeMobile', 100), ('InvoiceMobile', 200), ('RetailMobile', 300),
                                          ('HotelMobile', 400), ('RestaurantPOSMobile', 500)),
     Screen (Id, Name, Type, MenuType, Parent, ViewOrder) AS (VALUES
       ('Home', 'Нүүр', 'HomeMenuViewFragment', 'Form', NULL, 80),
       ('Administration', 'Удирдлага', NULL, 'SubMenu', 80, 81),
       ('User', 'Хэрэглэгч', 'UserListActivity', 'Form', 81, 82),
       ('UserGroup', 'Хэрэглэгчийн бүлэг', 'UserGroupListActivity', 'Form', 81, 83),
       ('UserProfile', 'Хэрэглэгчийн мэдээлэл', 'UserProfileActivity', 'Form', 80, 84),
       ('UserChangePassword', 'Нууц үг солих', 'UserChangePassword', 'Form', 80, 91),
       ('UserNotification', 'Сонордуулга', 'UserNotificationListActivity', 'Form', 80, 92),
       ('OnlineService', 'Онлайн үйлчилгээ', 'OnlineServiceActivity', 'Form', 80, 93),
       ('TaxPayer', 'Татвар төлөгч', 'TaxPayerActivity', 'Form', 80, 94),
       ('VideoContent', 'Видео хичээл', 'VideoContentListActivity', 'Form', 80, 95))
INSERT INTO Menu (PkId, Id, Name, ImageSource, LinkSource, MenuType, ParentPkId, ShowInNavbar, SortedOrder, SystemName,
  ViewOrder, HasSeperator, Status, MenuId)
SELECT Base + ViewOrder, Id, Name, 'ic_list', 'SolmeVik.Droid.UI;SolmeVik.Droid.UI.' || Type, MenuType, Base + Parent,
       CASE WHEN Parent IS NULL THEN 'Y' ELSE 'N' END, CAST(ViewOrder AS TEXT), SystemName, ViewOrder, 'N', 'Y', Base + ViewOrder
FROM System CROSS JOIN Screen;

CREATE TABLE MenuPermission (PkId INTEGER PRIMARY KEY, UserGroupPkId INTEGER, MenuPkId INTEGER, Permission TEXT,
  PermissionName TEXT, Status TEXT);
-- administrators (1) see and may do everything; users (2) see the tiles and the users' list, and change nothing there
WITH Grant (MenuId, Permission, PermissionName, ForUsers) AS (VALUES
  ('Home', 'View', 'View', 1),
  ('Administration', 'ViewTile', 'View', 1), ('UserProfile', 'ViewTile', 'View', 1),
  ('UserChangePassword', 'ViewTile', 'View', 1), ('UserNotification', 'ViewTile', 'View', 1),
  ('OnlineService', 'ViewTile', 'View', 1), ('TaxPayer', 'ViewTile', 'View', 1), ('VideoContent', 'ViewTile', 'View', 1),
  ('User', 'View', 'View', 1), ('User', 'Add', 'New', 0), ('User', 'Edit', 'Edit', 0), ('User', 'Delete', 'Delete', 0),
  ('User', 'EX', 'Export', 0),
  ('UserGroup', 'View', 'View', 0), ('UserGroup', 'Add', 'New', 0), ('UserGroup', 'Edit', 'Edit', 0),
  ('UserGroup', 'Delete', 'Delete', 0))
INSERT INTO MenuPermission (UserGroupPkId, MenuPkId, Permission, PermissionName, Status)
SELECT 1, m.PkId, g.Permission, g.PermissionName, 'Y' FROM Menu m JOIN Grant g ON g.MenuId = m.Id
UNION ALL SELECT 2, m.PkId, g.Permission, g.PermissionName, 'Y' FROM Menu m JOIN Grant g ON g.MenuId = m.Id WHERE g.ForUsers = 1;

CREATE TABLE Configuration (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Value TEXT, ValueENG TEXT, DefaultValue TEXT,
  SystemName TEXT, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO Configuration (PkId, Id, Name, Value, DefaultValue, SystemName, Status) VALUES
  (1, 'CompanyName', 'Байгууллагын нэр', 'Солмевик ХХК', '', NULL, 'Y'),
  (2, 'DecimalPlaces', 'Бутархайн орон', '2', '2', NULL, 'Y');

CREATE TABLE Constant (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, SystemName TEXT, Type TEXT, Value TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO Constant (PkId, Id, Name, SystemName, Type, Value) VALUES
  (1, 'Y', 'Тийм', NULL, 'YesNo', 'Y'),
  (2, 'N', 'Үгүй', NULL, 'YesNo', 'N');

CREATE TABLE CodeEditConfig (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, EntryAssemblyName TEXT, EntryClassName TEXT,
  ListAssemblyName TEXT, ListClassName TEXT, ListModelName TEXT, ModelName TEXT, SystemName TEXT, SearchQueryId TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

-- A code edit (lookup) opens its config's list screen and fills with a row of ListModelName; UseMobilePager Y makes the
-- list search on the server (Id or Name LIKE the typed text) rather than among the rows it has.
INSERT INTO CodeEditConfig (PkId, Id, Name, EntryAssemblyName, EntryClassName, ListAssemblyName, ListClassName,
  ListModelName, ModelName, SystemName) VALUES
  (1, 'MobileUser', 'Хэрэглэгч', 'SolmeVik.Droid.UI', 'SolmeVik.Droid.UI.UserActivity', 'SolmeVik.Droid.UI',
   'SolmeVik.Droid.UI.UserListActivity', 'User', 'User', NULL);

CREATE TABLE CodeEditProperty (PkId INTEGER PRIMARY KEY, CodeEditId TEXT, PropertyId TEXT, PropertyValue TEXT, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO CodeEditProperty (PkId, CodeEditId, PropertyId, PropertyValue, Status) VALUES (1, 'MobileUser', 'UseMobilePager', 'Y', 'Y');

CREATE TABLE Greeting (PkId INTEGER PRIMARY KEY, SystemName TEXT, Url TEXT, Message TEXT);
INSERT INTO Greeting (SystemName, Url, Message) VALUES (NULL, NULL, 'Тавтай морил!');

CREATE TABLE Company (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, RegistryNumber TEXT);
INSERT INTO Company VALUES (1, 'SOLMEVIK', 'Солмевик ХХК', '5123456');

CREATE TABLE ServerConnection (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, SystemType TEXT, AppServer TEXT, AppPort TEXT,
  DbServer TEXT, DbPort TEXT, DbName TEXT, Status TEXT);
INSERT INTO ServerConnection VALUES (1, 'DEMO', 'Солмевик ХХК', 'Mobile', NULL, NULL, 'erpdb', '1433', 'SolmeVikDemo', 'Y');

CREATE TABLE TaxPayer (PkId INTEGER PRIMARY KEY, RegNo TEXT, Name TEXT);
INSERT INTO TaxPayer VALUES (1, '5123456', 'Солмевик ХХК'), (2, '2765432', 'Номин Трейд ХХК'), (3, 'УБ90010112', 'Болд Дорж');

CREATE TABLE Document (PkId INTEGER PRIMARY KEY, DocumentDate TEXT, DocumentDesc TEXT, DocumentType TEXT, Status TEXT,
  DocumentNumber TEXT, DocumentNumberSeriesId TEXT, IsLocked TEXT, LockedBy TEXT, BatchId TEXT, SystemName TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

CREATE TABLE UserNotificationLog (PkId INTEGER PRIMARY KEY, UserPkId INTEGER, Token TEXT, TopicId TEXT, BatchId TEXT,
  SystemName TEXT, ServerKey TEXT, Body TEXT, Title TEXT, Url TEXT, ViewControllerLink TEXT, ActivityLink TEXT,
  Parameter TEXT, Icon TEXT, IOSMenuId TEXT, AndroidMenuId TEXT, Status TEXT, IsSeen TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
-- Icon is a picture's path on this server (GetUserNotificationLog answers its full address); ActivityLink opens a screen.
INSERT INTO UserNotificationLog (UserPkId, BatchId, Title, Body, Icon, ActivityLink, Url, Status, IsSeen, CreatedBy, CreatedDate) VALUES
  (1, 'B1', 'Шинэ хувилбар', 'Програмын шинэ хувилбар гарлаа.', 'pictures/admin.png', NULL, 'https://www.example.com/news', 'Y', 'N', 'admin', '2024-05-01T09:00:00'),
  (1, 'B2', 'Сануулга', 'Сарын тайлангаа илгээнэ үү.', NULL, 'SolmeVik.Droid.UI;SolmeVik.Droid.UI.TaxPayerActivity', NULL, 'Y', 'Y', 'admin', '2024-05-02T09:00:00'),
  (1, 'B3', 'Хурал', 'Маргааш 10 цагт хурал болно.', NULL, NULL, NULL, 'Y', 'N', 'admin', '2024-05-03T09:00:00'),
  (2, 'B1', 'Шинэ хувилбар', 'Програмын шинэ хувилбар гарлаа.', 'pictures/admin.png', NULL, NULL, 'Y', 'N', 'admin', '2024-05-01T09:00:00');

CREATE TABLE ErrorLog (PkId INTEGER PRIMARY KEY, SystemName TEXT, ServerName TEXT, DatabaseName TEXT, ComputerName TEXT,
  AppServerName TEXT, HardwareId TEXT, MacAddress TEXT, Message TEXT, MessageFrom TEXT, StackTrace TEXT, SystemVersion TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

CREATE TABLE VerificationRequest (PkId INTEGER PRIMARY KEY, PhoneNumber TEXT, Code TEXT, IsVerified TEXT, CreatedDate TEXT);

CREATE TABLE OnlineService (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentNumber TEXT, DocumentDate TEXT,
  DocumentDesc TEXT, DocumentType TEXT, DocumentStatus TEXT, RegistryNumber TEXT, CustomerPkId INTEGER, CustomerId TEXT,
  CustomerName TEXT, Systems TEXT, RequestEmployeeName TEXT, RequestEmployeePhone TEXT, RequestEmployeeViberPhone TEXT,
  RequestEmployeePosition TEXT, TeamViewerId TEXT, TeamViewerPassword TEXT, ReasonId TEXT, ReasonText TEXT, HardwareId TEXT,
  ServiceStatus TEXT, ServiceEmployeeName TEXT, BeginTime TEXT, EndTime TEXT, Note TEXT, DecideNote TEXT, Quality INTEGER DEFAULT 0,
  IsOnline TEXT, ConnectionType TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
-- ServiceStatus: N waiting, P being served, C done; today's requests (the list shows today's by default) and an older one
INSERT INTO OnlineService (PkId, DocumentPkId, DocumentNumber, DocumentDate, DocumentType, RegistryNumber, CustomerName, Systems,
  RequestEmployeeName, RequestEmployeePhone, ReasonId, ReasonText, ServiceStatus, ServiceEmployeeName, BeginTime, EndTime, Note, IsOnline) VALUES
  (1, 1, 'OS-00001', '2024-05-02T10:00:00', 'OnlineService', '5123456', 'Солмевик ХХК', 'Mobile', 'Bat', '99112233', 'ReasonError',
   'Тайлан гарахгүй байна.', 'C', 'Saraa', '2024-05-02T10:30:00', '2024-05-02T11:00:00', 'Тохиргоо засав.', 'Y'),
  (2, 2, 'OS-00002', date('now', 'localtime') || 'T09:00:00', 'OnlineService', '5123456', 'Солмевик ХХК', 'Mobile', 'Bat', '99112233',
   'Teaching', 'Тайлангийн шүүлт заалгах.', 'C', 'Saraa', date('now', 'localtime') || 'T09:10:00', date('now', 'localtime') || 'T09:40:00', 'Заав.', 'Y'),
  (3, 3, 'OS-00003', date('now', 'localtime') || 'T10:00:00', 'OnlineService', '5123456', 'Солмевик ХХК', 'Mobile', 'Dorj', '99001122',
   'Upgrade', 'Шинэ хувилбар суулгах.', 'P', 'Saraa', date('now', 'localtime') || 'T10:20:00', NULL, NULL, 'Y'),
  (4, 4, 'OS-00004', date('now', 'localtime') || 'T11:00:00', 'OnlineService', '5123456', 'Солмевик ХХК', 'Mobile', 'Bold', '88112233',
   'ReasonError', 'Баримт хэвлэгдэхгүй байна.', 'N', NULL, NULL, NULL, NULL, 'Y');

CREATE TABLE SupportVideosContentGroup (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, SortedOrder TEXT);
INSERT INTO SupportVideosContentGroup VALUES (1, 'Ерөнхий', 'Ерөнхий', '01'), (2, 'Борлуулалт', 'Борлуулалт', '02');

CREATE TABLE SupportVideosContent (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, VideoContentGroupPkId INTEGER,
  CreatorEmployeePkId INTEGER, CreatorEmployeeName TEXT, CustomerPkId INTEGER, SystemPkId INTEGER, SystemName TEXT,
  ModulePkId INTEGER, Link TEXT, DurationHour INTEGER, DurationMinut INTEGER, DurationSecond INTEGER, ModuleName TEXT,
  MenuId TEXT, FormId TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO SupportVideosContent (PkId, Id, Name, VideoContentGroupPkId, SystemName, Link, DurationHour, DurationMinut, DurationSecond, ModuleName) VALUES
  (1, 'V001', 'Нэвтрэх, нууц үг солих', 1, NULL, 'videos/login.mp4', 0, 3, 20, 'Ерөнхий'),
  (2, 'V002', 'Борлуулалт хийх', 2, 'RetailMobile', 'videos/sale.mp4', 0, 7, 5, 'Борлуулалт'),
  (3, 'V003', 'Борлуулалтын тайлан', 2, NULL, 'videos/report.mp4', 0, 5, 40, 'Борлуулалт');

CREATE TABLE SupportVideosContentAccess (PkId INTEGER PRIMARY KEY, [Key] TEXT, CreatedDate TEXT);
