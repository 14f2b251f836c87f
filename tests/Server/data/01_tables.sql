-- The tests' own small data for the ERP server stand-in.
CREATE TABLE UserGroup (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT);
INSERT INTO UserGroup VALUES (1, 'ADMIN', 'Administrators'), (2, 'CASHIER', 'Cashiers');

CREATE TABLE [User] (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Password TEXT, Status TEXT, Picture TEXT,
  UserGroupPkId INTEGER, IsLocked TEXT, Sequence INTEGER DEFAULT 0);
INSERT INTO [User] VALUES (1, 'admin', 'Administrator', 'admin', 'Y', NULL, 1, 'N', 1),
                          (2, 'cashier', 'Saraa Bold', '1234', 'Y', 'pictures/cashier.png', 2, 'N', 2);

CREATE TABLE Menu (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, LinkSource TEXT, ParentPkId INTEGER, SystemName TEXT,
  ViewOrder INTEGER, Status TEXT, Visible INTEGER DEFAULT 1);
INSERT INTO Menu VALUES (1, 'Sale', 'Борлуулалт', 'RetailMobile;RetailMobile.SaleActivity', NULL, 'RetailMobile', 1, 'Y', 1),
                        (2, 'Report', 'Тайлан', 'RetailMobile;RetailMobile.ReportActivity', NULL, 'RetailMobile', 2, 'Y', 1),
                        (3, 'SaleReport', 'Борлуулалтын тайлан', 'RetailMobile;RetailMobile.SaleReportActivity', 2, 'RetailMobile', 3, 'Y', 1),
                        (4, 'Order', 'Захиалга', 'RestaurantPOSMobile;RestaurantPOSMobile.OrderActivity', NULL, 'RestaurantPOSMobile', 1, 'Y', 1);

CREATE TABLE MenuPermission (PkId INTEGER PRIMARY KEY, UserGroupPkId INTEGER, MenuPkId INTEGER, Permission TEXT, Status TEXT);
INSERT INTO MenuPermission (UserGroupPkId, MenuPkId, Permission, Status) VALUES
  (1, 1, 'N', 'Y'), (1, 1, 'E', 'Y'), (1, 1, 'D', 'Y'), (1, 2, 'N', 'Y'), (1, 3, 'P', 'Y'),
  (2, 1, 'N', 'Y'), (2, 3, 'P', 'Y');

CREATE TABLE Configuration (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Value TEXT, SystemName TEXT);
INSERT INTO Configuration VALUES (1, 'VatPercent', 'НӨАТ', '10', NULL), (2, 'OrderPrint', 'Захиалга хэвлэх', 'Y', 'RestaurantPOSMobile');

CREATE TABLE Constant (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, SystemName TEXT, Type TEXT, Value TEXT);
INSERT INTO Constant VALUES (1, 'Cash', 'Бэлэн', NULL, 'PaymentType', 'C');

CREATE TABLE CodeEditConfig (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, ListModelName TEXT, SystemName TEXT);
CREATE TABLE CodeEditProperty (PkId INTEGER PRIMARY KEY, CodeEditId TEXT, PropertyId TEXT, PropertyValue TEXT);
CREATE TABLE Greeting (PkId INTEGER PRIMARY KEY, SystemName TEXT, Url TEXT, Message TEXT);

CREATE TABLE Company (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, RegistryNumber TEXT);
INSERT INTO Company VALUES (1, 'TEST', 'Тест Трейд ХХК', '7012345');

CREATE TABLE Document (PkId INTEGER PRIMARY KEY, DocumentDate TEXT, DocumentNumber TEXT, DocumentType TEXT, Status TEXT);
CREATE TABLE SaleLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, ItemName TEXT, Qty DECIMAL(18, 2), Price DECIMAL(18, 2), Status TEXT);
