-- The framework's tables (named like the entities, columns like their properties) and a few plain rows.
-- Users: admin / admin (group Administrators), user / user (group Users), locked / locked (locked).

CREATE TABLE UserGroup (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Status TEXT);
INSERT INTO UserGroup VALUES (1, 'ADMIN', 'Administrators', 'Y'), (2, 'USER', 'Users', 'Y');

CREATE TABLE [User] (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Password TEXT, EncryptedPassword TEXT, Status TEXT,
  Picture TEXT, UserGroupPkId INTEGER, IsLocked TEXT, IsNeverExpire TEXT, ExpireDate TEXT, AuthFailedCount INTEGER DEFAULT 0,
  PwdFailedCount INTEGER DEFAULT 0, Sequence INTEGER DEFAULT 0,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO [User] (PkId, Id, Name, Password, Status, Picture, UserGroupPkId, IsLocked, IsNeverExpire, Sequence) VALUES
  (1, 'admin', 'Administrator', 'admin', 'Y', 'iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGPQytsCAAISAU0+l5JuAAAAAElFTkSuQmCC', 1, 'N', 'Y', 1),
  (2, 'user', 'Bat Dorj', 'user', 'Y', NULL, 2, 'N', 'Y', 2),
  (3, 'locked', 'Locked User', 'locked', 'Y', NULL, 2, 'Y', 'Y', 3);

CREATE TABLE Menu (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, ImageSource TEXT, LinkSource TEXT, MenuType TEXT,
  ParentPkId INTEGER, ResourceType TEXT, ShowInNavbar TEXT, SortedOrder TEXT, SystemName TEXT, ViewOrder INTEGER,
  HasSeperator TEXT, Status TEXT, Visible INTEGER DEFAULT 1, MenuId INTEGER, MenuCount INTEGER DEFAULT 0,
  ShowMenuCount INTEGER DEFAULT 0, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
-- the shared screens (012) in every product's menu
WITH System (SystemName, Base) AS (VALUES ('HREmployeeMobile', 100), ('InvoiceMobile', 200), ('RetailMobile', 300),
                                          ('HotelMobile', 400), ('RestaurantPOSMobile', 500)),
     Screen (Id, Name, Type, ViewOrder) AS (VALUES
       ('UserChangePassword', 'Нууц үг солих', 'UserChangePassword', 91),
       ('PushNotification', 'Мэдэгдэл', 'PushNotificationActivity', 92),
       ('OnlineService', 'Онлайн үйлчилгээ', 'OnlineServiceActivity', 93),
       ('TaxPayer', 'Татвар төлөгч', 'TaxPayerActivity', 94),
       ('VideoContent', 'Видео хичээл', 'VideoContentListActivity', 95))
INSERT INTO Menu (PkId, Id, Name, LinkSource, MenuType, ShowInNavbar, SortedOrder, SystemName, ViewOrder, HasSeperator, Status, MenuId)
SELECT Base + ViewOrder, Id, Name, 'SolmeVik.Droid.UI;SolmeVik.Droid.UI.' || Type, 'Form', 'N', CAST(ViewOrder AS TEXT),
       SystemName, ViewOrder, 'N', 'Y', Base + ViewOrder
FROM System CROSS JOIN Screen;

CREATE TABLE MenuPermission (PkId INTEGER PRIMARY KEY, UserGroupPkId INTEGER, MenuPkId INTEGER, Permission TEXT,
  PermissionName TEXT, Status TEXT);
-- administrators may do everything; users may open and add
WITH Permission (Permission, PermissionName, ForUsers) AS (VALUES ('N', 'New', 1), ('E', 'Edit', 0), ('D', 'Delete', 0),
                                                                  ('P', 'Print', 1), ('EX', 'Export', 0))
INSERT INTO MenuPermission (UserGroupPkId, MenuPkId, Permission, PermissionName, Status)
SELECT 1, PkId, Permission, PermissionName, 'Y' FROM Menu CROSS JOIN Permission
UNION ALL SELECT 2, PkId, Permission, PermissionName, 'Y' FROM Menu CROSS JOIN Permission WHERE ForUsers = 1;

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

CREATE TABLE CodeEditProperty (PkId INTEGER PRIMARY KEY, CodeEditId TEXT, PropertyId TEXT, PropertyValue TEXT, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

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
INSERT INTO UserNotificationLog (UserPkId, BatchId, Title, Body, Status, IsSeen, CreatedBy, CreatedDate) VALUES
  (1, 'B1', 'Шинэ хувилбар', 'Програмын шинэ хувилбар гарлаа.', 'Y', 'N', 'admin', '2024-05-01T09:00:00'),
  (1, 'B2', 'Сануулга', 'Сарын тайлангаа илгээнэ үү.', 'Y', 'Y', 'admin', '2024-05-02T09:00:00');

CREATE TABLE ErrorLog (PkId INTEGER PRIMARY KEY, SystemName TEXT, ServerName TEXT, DatabaseName TEXT, ComputerName TEXT,
  AppServerName TEXT, HardwareId TEXT, MacAddress TEXT, Message TEXT, MessageFrom TEXT, StackTrace TEXT, SystemVersion TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

CREATE TABLE VerificationRequest (PkId INTEGER PRIMARY KEY, PhoneNumber TEXT, Code TEXT, IsVerified TEXT, CreatedDate TEXT);

CREATE TABLE OnlineService (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentNumber TEXT, DocumentDate TEXT,
  DocumentDesc TEXT, DocumentType TEXT, DocumentStatus TEXT, RegistryNumber TEXT, CustomerPkId INTEGER, CustomerId TEXT,
  CustomerName TEXT, Systems TEXT, RequestEmployeeName TEXT, RequestEmployeePhone TEXT, RequestEmployeeViberPhone TEXT,
  RequestEmployeePosition TEXT, TeamViewerId TEXT, TeamViewerPassword TEXT, ReasonId TEXT, ReasonText TEXT, HardwareId TEXT,
  ServiceStatus TEXT, ServiceEmployeeName TEXT, BeginTime TEXT, EndTime TEXT, Note TEXT, Quality INTEGER DEFAULT 0,
  IsOnline TEXT, ConnectionType TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO OnlineService (PkId, DocumentPkId, DocumentNumber, DocumentDate, DocumentType, RegistryNumber, CustomerName, Systems,
  RequestEmployeeName, RequestEmployeePhone, ReasonId, ReasonText, ServiceStatus, IsOnline) VALUES
  (1, 1, 'OS-00001', '2024-05-02T10:00:00', 'OnlineService', '5123456', 'Солмевик ХХК', 'Mobile', 'Bat', '99112233', 'Error',
   'Тайлан гарахгүй байна.', 'F', 'Y');

CREATE TABLE SupportVideosContentGroup (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, SortedOrder TEXT);
INSERT INTO SupportVideosContentGroup VALUES (1, 'Ерөнхий', 'Ерөнхий', '01'), (2, 'Борлуулалт', 'Борлуулалт', '02');

CREATE TABLE SupportVideosContent (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, VideoContentGroupPkId INTEGER,
  CreatorEmployeePkId INTEGER, CreatorEmployeeName TEXT, CustomerPkId INTEGER, SystemPkId INTEGER, SystemName TEXT,
  ModulePkId INTEGER, Link TEXT, DurationHour INTEGER, DurationMinut INTEGER, DurationSecond INTEGER, ModuleName TEXT,
  MenuId TEXT, FormId TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO SupportVideosContent (PkId, Id, Name, VideoContentGroupPkId, SystemName, Link, DurationHour, DurationMinut, DurationSecond, ModuleName) VALUES
  (1, 'V001', 'Нэвтрэх, нууц үг солих', 1, NULL, 'videos/login.mp4', 0, 3, 20, 'Ерөнхий'),
  (2, 'V002', 'Борлуулалт хийх', 2, 'RetailMobile', 'videos/sale.mp4', 0, 7, 5, 'Борлуулалт');

CREATE TABLE SupportVideosContentAccess (PkId INTEGER PRIMARY KEY, [Key] TEXT, CreatedDate TEXT);
