-- The Retail (sale) app's tables (named like the 009 entities, columns like the properties the app reads or writes) and
-- a small shop: two stores with a POS each and a central warehouse, items with their price channels, prices, discounts
-- and stock, customers, banks, sellers, bill designs and a few sales of the last days. The company is
-- the framework's Company row; the POS table is the restaurant's, with the store a POS belongs to added.

-- The app's settings, read at login (Configuration rows of its SystemName). Prices hold VAT (WITHVAT); city tax is added
-- on the items that have it. A cashier's bill numbers follow his Sequence (InvoiceNoType Cashier); a sale checks the
-- stock first (CheckInventoryBalance).
INSERT INTO Configuration (Id, Name, Value, DefaultValue, SystemName, Status) VALUES
  ('IsVatPayer', 'НӨАТ төлөгч эсэх', 'Y', 'N', 'RetailMobile', 'Y'),
  ('VatPercent', 'НӨАТ-ын хувь', '10', '10', 'RetailMobile', 'Y'),
  ('IsCityTaxPayer', 'НХАТ төлөгч эсэх', 'Y', 'N', 'RetailMobile', 'Y'),
  ('CityTaxPercent', 'НХАТ-ын хувь', '1', '1', 'RetailMobile', 'Y'),
  ('ItemTaxMethod', 'Барааны татвар тооцох арга', 'WITHVAT', 'WITHVAT', 'RetailMobile', 'Y'),
  ('DefaultVatpsCategoryId', 'НӨАТ-ын барааны ангилал', '6311100', '', 'RetailMobile', 'Y'),
  ('InvoiceNoType', 'Баримтын дугаарлалт', 'Cashier', 'Cashier', 'RetailMobile', 'Y'),
  ('CheckInventoryBalance', 'Үлдэгдэл шалгах эсэх', 'Y', 'N', 'RetailMobile', 'Y'),
  ('UseDocumentNumbering', 'Баримт дугаарлах эсэх', 'N', 'N', 'RetailMobile', 'Y');

-- The app's menus, kept as 01_framework.sql describes (its own PkIds from 3001, ViewOrder below the shared Home's 80).
-- In the navigation: the sale and order-sheet lists, the Reports, Items and References sub menus and the settings. Not
-- shown, only read for their permissions and their screens: the sale and the order sheet (the lists' "Шинэ" opens the
-- menu named as the list without "List"), and the customer form (whose Edit and Delete its list's do not give). The
-- document screens read N, E, D, P; the sale also IsUseDiscount (the discount payment). The retail user list reads the
-- framework's User menu; RetailUser only shows it in References.
WITH Screen (n, Id, Name, Type, Parent, Nav) AS (VALUES
  (1, 'SaleDocumentMobileList', 'Борлуулалт', 'SaleDocumentMobileListActivity', NULL, 'Y'),
  (2, 'OrderSheetDocumentMobileList', 'Захиалгын хуудас', 'OrderSheetDocumentMobileListActivity', NULL, 'Y'),
  (3, 'Report', 'Тайлан', NULL, NULL, 'Y'),
  (4, 'ItemInfo', 'Бараа', NULL, NULL, 'Y'),
  (5, 'Reference', 'Лавлах', NULL, NULL, 'Y'),
  (6, 'ConfigurationActivity', 'Тохиргоо', 'ConfigurationActivity', NULL, 'Y'),
  (7, 'SaleDocumentMobile', 'Борлуулалтын баримт', 'SaleDocumentMobileActivity', NULL, 'N'),
  (8, 'OrderSheetDocumentMobile', 'Захиалгын баримт', 'OrderSheetDocumentMobileActivity', NULL, 'N'),
  (9, 'Customer', 'Харилцагч бүртгэх', 'CustomerActivity', NULL, 'N'),
  (11, 'SaleByDayReport', 'Өдрөөр', 'SaleByDayReportActivity', 3, 'N'),
  (12, 'SaleByMonthReport', 'Сараар', 'SaleByMonthReportActivity', 3, 'N'),
  (13, 'SaleBySellerReport', 'Борлуулагчаар', 'SaleBySellerReportActivity', 3, 'N'),
  (14, 'SaleByTimeReport', 'Цагаар', 'SaleByTimeReportActivity', 3, 'N'),
  (15, 'SaleByCashierReport', 'Кассаар', 'SaleByCashierReportActivity', 3, 'N'),
  (16, 'SaleByCustomerReport', 'Харилцагчаар', 'SaleByCustomerReportActivity', 3, 'N'),
  (17, 'SaleByItemReport', 'Бараагаар', 'SaleByItemReportActivity', 3, 'N'),
  (18, 'SaleByRetailReport', 'Дэлгүүрээр', 'SaleByRetailReportActivity', 3, 'N'),
  (19, 'SaleByBrandReport', 'Брэндээр', 'SaleByBrandReportActivity', 3, 'N'),
  (20, 'SaleByDepartmentReport', 'Тасгаар', 'SaleByDepartmentReportActivity', 3, 'N'),
  (21, 'CashBillReport', 'Талоны тайлан', 'CashBillReportActivity', 3, 'N'),
  (22, 'NoSaleItemReport', 'Зарагдаагүй бараа', 'NoSaleItemReportActivity', 3, 'N'),
  (23, 'InventoryBalanceReport', 'Барааны үлдэгдэл', 'InventoryBalanceReportActivity', 3, 'N'),
  (31, 'ItemFilter', 'Барааны хайлт', 'ItemFilterActivity', 4, 'N'),
  (32, 'ItemDetail', 'Барааны мэдээлэл', 'ItemDetailActivity', 4, 'N'),
  (33, 'ItemPriceChannelListIM', 'Үнийн жагсаалт', 'ItemPriceChannelListActivity', 4, 'N'),
  (34, 'ItemResource', 'Нөөцийн хяналт', 'ItemResourceActivity', 4, 'N'),
  (35, 'Item', 'Барааны жагсаалт', 'ItemListActivity', 4, 'N'),
  (41, 'CustomerMobile', 'Харилцагч', 'CustomerListActivity', 5, 'N'),
  (42, 'CustomerGroup', 'Харилцагчийн бүлэг', 'CustomerGroupListActivity', 5, 'N'),
  (43, 'Bank', 'Банк', 'BankListActivity', 5, 'N'),
  (44, 'Warehouse', 'Байршил', 'WarehouseListActivity', 5, 'N'),
  (45, 'Seller', 'Борлуулагч', 'SellerListActivity', 5, 'N'),
  (46, 'RetailUser', 'Кассчин', 'UserListActivity', 5, 'N'),
  (47, 'Brand', 'Брэнд', 'BrandListActivity', 5, 'N'),
  (48, 'ItemCategory', 'Барааны ангилал', 'ItemCategoryListActivity', 5, 'N'),
  (49, 'ItemGroup', 'Барааны бүлэг', 'ItemGroupListActivity', 5, 'N'),
  (50, 'BillDesign', 'Баримтын загвар', 'BillDesignListActivity', 5, 'N'),
  (51, 'Store', 'Дэлгүүр', 'StoreListActivity', 5, 'N'),
  (52, 'POS', 'ПОС', 'POSListActivity', 5, 'N'))
INSERT INTO Menu (PkId, Id, Name, ImageSource, LinkSource, MenuType, ParentPkId, ShowInNavbar, SortedOrder, SystemName, ViewOrder, HasSeperator, Status, MenuId)
SELECT 3000 + n, Id, Name, 'ic_list', CASE WHEN Type IS NULL THEN NULL ELSE 'SolmeVik.RetailMobile;SolmeVik.RetailMobile.' || Type END,
       CASE WHEN Type IS NULL THEN 'SubMenu' ELSE 'Form' END, CASE WHEN Parent IS NULL THEN NULL ELSE 3000 + Parent END,
       Nav, substr('0' || n, -2), 'RetailMobile', n, 'N', 'Y', 3000 + n
FROM Screen;

-- Their permissions by group (1 Administrators, 2 Users: the cashiers). View shows a menu (in the navigation, or in its
-- sub menu); a cashier sells (N), looks at his sales and order sheets, the reports and the items, and keeps customers;
-- only administrators change or delete documents, use the discount payment and keep the other references.
WITH Grant (n, Permission, PermissionName, ForUsers) AS (VALUES
  (1, 'View', 'View', 1), (1, 'N', 'Шинэ', 1), (1, 'E', 'Засах', 1), (1, 'D', 'Устгах', 0),
  (2, 'View', 'View', 1), (2, 'N', 'Шинэ', 1), (2, 'E', 'Засах', 1), (2, 'D', 'Устгах', 0),
  (3, 'View', 'View', 1), (4, 'View', 'View', 1), (5, 'View', 'View', 1), (6, 'View', 'View', 1),
  (7, 'N', 'Шинэ', 1), (7, 'E', 'Засах', 1), (7, 'D', 'Устгах', 0), (7, 'P', 'Хэвлэх', 1), (7, 'IsUseDiscount', 'Хөнгөлөлт', 0),
  (8, 'N', 'Шинэ', 1), (8, 'E', 'Засах', 1), (8, 'D', 'Устгах', 0), (9, 'Edit', 'Edit', 1), (9, 'Delete', 'Delete', 0),
  (11, 'View', 'View', 1), (12, 'View', 'View', 1), (13, 'View', 'View', 1), (14, 'View', 'View', 1), (15, 'View', 'View', 1),
  (16, 'View', 'View', 1), (17, 'View', 'View', 1), (18, 'View', 'View', 1), (19, 'View', 'View', 1), (20, 'View', 'View', 1),
  (21, 'View', 'View', 1), (22, 'View', 'View', 1), (23, 'View', 'View', 1),
  (31, 'View', 'View', 1), (32, 'View', 'View', 1), (33, 'View', 'View', 1), (34, 'View', 'View', 1), (35, 'View', 'View', 1),
  (41, 'View', 'View', 1), (41, 'Add', 'New', 1), (41, 'Edit', 'Edit', 1), (41, 'Delete', 'Delete', 0),
  (42, 'View', 'View', 1), (42, 'Add', 'New', 0), (42, 'Edit', 'Edit', 0), (42, 'Delete', 'Delete', 0),
  (43, 'View', 'View', 1), (43, 'Add', 'New', 0), (43, 'Edit', 'Edit', 0), (43, 'Delete', 'Delete', 0),
  (44, 'View', 'View', 1), (45, 'View', 'View', 1), (46, 'View', 'View', 0), (47, 'View', 'View', 1),
  (48, 'View', 'View', 1), (49, 'View', 'View', 1), (50, 'View', 'View', 0), (51, 'View', 'View', 1), (52, 'View', 'View', 1))
INSERT INTO MenuPermission (UserGroupPkId, MenuPkId, Permission, PermissionName, Status)
SELECT 1, 3000 + n, Permission, PermissionName, 'Y' FROM Grant
UNION ALL SELECT 2, 3000 + n, Permission, PermissionName, 'Y' FROM Grant WHERE ForUsers = 1;

-- The app's lookups: each code edit opens its list screen and fills with a row of its ListModelName.
WITH Lookup (n, Id, Name, List, Model) AS (VALUES
  (1, 'MobileStore', 'Дэлгүүр', 'StoreListActivity', 'StoreView'),
  (2, 'MobilePOS', 'ПОС', 'POSListActivity', 'POS'),
  (3, 'MobileBillDesign', 'Баримтын загвар', 'BillDesignListActivity', 'BillDesign'),
  (4, 'MobileCustomer', 'Харилцагч', 'CustomerListActivity', 'Customer'),
  (5, 'MobileSeller', 'Борлуулагч', 'SellerListActivity', 'BaseSeller'),
  (6, 'MobileWarehouse', 'Байршил', 'WarehouseListActivity', 'BaseWarehouse'),
  (7, 'MobileBrand', 'Брэнд', 'BrandListActivity', 'BaseBrand'),
  (8, 'MobileItemCategory', 'Барааны ангилал', 'ItemCategoryListActivity', 'BaseItemCategory'),
  (9, 'MobileItemGroup', 'Барааны бүлэг', 'ItemGroupListActivity', 'ItemGroup'),
  (10, 'MobileItem', 'Бараа', 'ItemListActivity', 'ItemView'),
  (11, 'MobileCustomerGroup', 'Харилцагчийн бүлэг', 'CustomerGroupListActivity', 'CustomerGroup'))
INSERT INTO CodeEditConfig (PkId, Id, Name, ListAssemblyName, ListClassName, ListModelName, ModelName, SystemName)
SELECT 3000 + n, Id, Name, 'SolmeVik.RetailMobile', 'SolmeVik.RetailMobile.' || List, Model, Model, 'RetailMobile' FROM Lookup;

-- Warehouses: the stores (Type R) and the central warehouse (W). A store's sale settings (Retail) share its PkId: its
-- price channel, discount template and cost account; StoreView is the stores the configuration chooses from.
CREATE TABLE BaseWarehouse (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Type TEXT, CostAccountPkId INTEGER,
  PriceChannelPkId INTEGER, CheckBalance TEXT, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO BaseWarehouse (PkId, Id, Name, Type, CostAccountPkId, PriceChannelPkId, CheckBalance, Status) VALUES
  (1, 'S01', 'Төв дэлгүүр', 'R', 701, 2, 'Y', 'Y'), (2, 'S02', 'Зайсан салбар', 'R', 702, 3, 'Y', 'Y'),
  (3, 'W01', 'Төв агуулах', 'W', NULL, NULL, 'Y', 'Y');

CREATE TABLE Retail (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, OpenTime TEXT, DiscountTemplatePkId INTEGER,
  CostAccountPkId INTEGER, PriceChannelPkId INTEGER, BillDesignPkId INTEGER, Status TEXT);
INSERT INTO Retail VALUES (1, 'S01', 'Төв дэлгүүр', '1900-01-01T09:00:00', 1, 701, 2, 1, 'Y'),
                          (2, 'S02', 'Зайсан салбар', '1900-01-01T10:00:00', NULL, 702, 3, 1, 'Y');

CREATE VIEW StoreView AS
SELECT w.PkId, w.Id, w.Name, r.PriceChannelPkId, r.DiscountTemplatePkId, r.CostAccountPkId, w.Type, w.Status
FROM BaseWarehouse w JOIN Retail r ON r.PkId = w.PkId;

-- The stores' POS (the restaurant's POS 1 stays as it is).
ALTER TABLE POS ADD COLUMN RetailPkId INTEGER;
INSERT INTO POS (PkId, Id, Name, Status, RetailPkId) VALUES (31, 'RP01', 'Төв дэлгүүр - Касс 1', 'Y', 1),
                                                            (32, 'RP02', 'Зайсан - Касс 1', 'Y', 2);

-- The banks a store takes card payments of (the banks are the invoice app's Bank rows: Хаан, Голомт, ХХБ).
CREATE TABLE RetailBank (PkId INTEGER PRIMARY KEY, RetailPkId INTEGER, BankPkId INTEGER, Status TEXT);
INSERT INTO RetailBank VALUES (1, 1, 1, 'Y'), (2, 1, 2, 'Y'), (3, 2, 1, 'Y');

CREATE TABLE CustomerGroup (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, ParentPkId INTEGER, SortedOrder TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO CustomerGroup (PkId, Id, Name, SortedOrder) VALUES (1, 'PERSON', 'Иргэн', '01'), (2, 'CORP', 'Байгууллага', '02'),
                                                               (3, 'VENDOR', 'Нийлүүлэгч', '03');

-- The shop's customers (CustomerType C) and vendors (V) among the invoice app's Customer rows (of no organization);
-- IsCitizen P a person, O an organisation.
INSERT INTO Customer (PkId, Id, Name, IsCitizen, Mobile, Address, RegistryNumber, CustomerGroupPkId, CustomerType, Status) VALUES
  (11, 'C001', 'Бат-Эрдэнэ', 'P', '99001133', 'БЗД 3-р хороо', 'УБ85010112', 1, 'C', 'Y'),
  (12, 'C002', 'Их Дэлгүүр ХХК', 'O', '77001122', 'СБД 1-р хороо', '2911122', 2, 'C', 'Y'),
  (13, 'V001', 'Талх Чихэр ХК', 'O', '70112233', 'ХУД 2-р хороо', '2000011', 3, 'V', 'Y'),
  (14, 'V002', 'Сүү ХК', 'O', '70113344', 'СХД 5-р хороо', '2000022', 3, 'V', 'Y');

CREATE TABLE BaseSeller (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Status TEXT, CreatedBy TEXT, CreatedDate TEXT,
  ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO BaseSeller (PkId, Id, Name, Status) VALUES (1, 'SL01', 'Сараа', 'Y'), (2, 'SL02', 'Болд', 'Y');

CREATE TABLE BaseBrand (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Status TEXT, CreatedBy TEXT, CreatedDate TEXT,
  ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO BaseBrand (PkId, Id, Name, Status) VALUES (1, 'TCH', 'Талх Чихэр', 'Y'), (2, 'SUU', 'Сүү', 'Y'), (3, 'KHARAA', 'Хараа', 'Y');

CREATE TABLE BaseItemCategory (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Status TEXT, CreatedBy TEXT, CreatedDate TEXT,
  ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO BaseItemCategory (PkId, Id, Name, Status) VALUES (1, 'BAKERY', 'Гурилан бүтээгдэхүүн', 'Y'),
  (2, 'DAIRY', 'Сүүн бүтээгдэхүүн', 'Y'), (3, 'FRUIT', 'Жимс', 'Y'), (4, 'DRINK', 'Ундаа', 'Y');

CREATE TABLE ItemGroup (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT,
  ModifiedDate TEXT);
INSERT INTO ItemGroup (PkId, Id, Name) VALUES (1, 'FOOD', 'Хүнс'), (2, 'DRINKS', 'Ундаа'), (3, 'SERVICE', 'Үйлчилгээ');

CREATE TABLE Department (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT);
INSERT INTO Department VALUES (1, 'D01', 'Хүнсний тасаг'), (2, 'D02', 'Ундааны тасаг');

-- The shop's items (the restaurant keeps its menu in Item). A Service has no stock; a Product is made of its materials
-- (BillOfMaterialLine). Prices hold VAT; HasCityTax adds city tax.
CREATE TABLE RetailItem (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Barcode TEXT, Measure TEXT, MeasurePkId INTEGER,
  ItemGroupPkId INTEGER, ItemCategoryPkId INTEGER, BrandPkId INTEGER, VendorPkId INTEGER, DepartmentPkId INTEGER,
  SalePrice DECIMAL, UnitCost DECIMAL, HasVat TEXT, HasCityTax TEXT, Type TEXT, InventoryAccountPkId INTEGER, ActiveStatus TEXT);
INSERT INTO RetailItem VALUES
  (1, 'I001', 'Талх', '8650001000011', 'ш', 1, 1, 1, 1, 13, 1, 2500, 1800, 'Y', 'N', 'Item', 501, 'Y'),
  (2, 'I002', 'Сүү 1л', '8650001000028', 'ш', 1, 1, 2, 2, 14, 1, 3800, 3000, 'Y', 'N', 'Item', 501, 'Y'),
  (3, 'I003', 'Алим', '2000003000004', 'кг', 2, 1, 3, NULL, NULL, 1, 6000, 4500, 'Y', 'N', 'Item', 501, 'Y'),
  (4, 'I004', 'Хараа пиво 0.5л', '8650001000042', 'ш', 1, 2, 4, 3, NULL, 2, 4500, 3200, 'Y', 'Y', 'Item', 501, 'Y'),
  (5, 'I005', 'Цэвэр ус 0.5л', '8650001000059', 'ш', 1, 2, 4, NULL, NULL, 2, 1200, 700, 'Y', 'N', 'Item', 501, 'Y'),
  (6, 'I006', 'Хүргэлт', NULL, 'удаа', 3, 3, NULL, NULL, NULL, NULL, 5000, 0, 'Y', 'N', 'Service', NULL, 'Y'),
  (7, 'I007', 'Өглөөний цай багц', '8650001000073', 'ш', 1, 1, 1, 1, NULL, 1, 6000, 4800, 'Y', 'N', 'Product', 501, 'Y'),
  (8, 'I008', 'Шоколад', '8650001000080', 'ш', 1, 1, 1, 1, 13, 1, 3000, 2000, 'Y', 'N', 'Item', 501, 'Y');

CREATE TABLE BillOfMaterialLine (PkId INTEGER PRIMARY KEY, ProductPkId INTEGER, ItemPkId INTEGER, Qty DECIMAL, Status TEXT);
INSERT INTO BillOfMaterialLine VALUES (1, 7, 1, 1, 'Y'), (2, 7, 2, 1, 'Y');

-- Price channels (a store's own, falling back to its parent's) and the prices by date, for everyone or a customer.
CREATE TABLE ItemPriceChannel (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, ParentPkId INTEGER, NotUseDiscount TEXT);
INSERT INTO ItemPriceChannel VALUES (1, 'BASE', 'Үндсэн үнэ', NULL, 'N'), (2, 'RETAIL', 'Жижиглэн үнэ', 1, 'N'),
                                    (3, 'ZAISAN', 'Зайсан салбарын үнэ', 2, 'N');
CREATE TABLE ItemPrice (PkId INTEGER PRIMARY KEY, PriceDate TEXT, ItemPkId INTEGER, MeasurePkId INTEGER, Price DECIMAL,
  WholePrice DECIMAL, WholeQty DECIMAL, PriceChannelPkId INTEGER, CustomerPkId INTEGER, Status TEXT);
INSERT INTO ItemPrice VALUES
  (1, '2024-01-01T00:00:00', 1, 1, 2600, 2400, 10, 2, NULL, 'Y'),
  (2, date('now', 'localtime', '+1 day') || 'T00:00:00', 1, 1, 2700, 2500, 10, 2, NULL, 'Y'),
  (3, '2024-01-01T00:00:00', 2, 1, 4000, 3800, 12, 1, NULL, 'Y'),
  (4, '2024-01-01T00:00:00', 4, 1, 4500, 4200, 20, 2, NULL, 'Y'),
  (5, '2024-01-01T00:00:00', 4, 1, 4300, 4300, 0, 2, 12, 'Y'),
  (6, '2024-01-01T00:00:00', 1, 1, 2550, 2400, 10, 3, NULL, 'Y'),
  (7, '2024-01-01T00:00:00', 5, 1, 1200, 1000, 24, 2, NULL, 'Y');

-- Discounts: an item's own (ItemDiscount: water 10 % at the main store, rounded to 50) before its store's template
-- (Retail.DiscountTemplatePkId: by brand, category, ... from a quantity; rounded to 10).
CREATE TABLE DiscountTemplate (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, BeginDate TEXT, EndDate TEXT,
  IsWholeItemDiscount TEXT, RoundMethod TEXT, Status TEXT);
INSERT INTO DiscountTemplate VALUES (1, 'BULK', 'Бөөний хөнгөлөлт', '2024-01-01T00:00:00', '2099-12-31T00:00:00', 'N', '10', 'Y'),
                                    (2, 'WATER', 'Усны хямдрал', '2024-01-01T00:00:00', '2099-12-31T00:00:00', 'N', '50', 'Y');
CREATE TABLE DiscountTemplateLine (PkId INTEGER PRIMARY KEY, DiscountTemplatePkId INTEGER, WarehousePkId INTEGER,
  ItemGroupPkId INTEGER, BrandPkId INTEGER, ItemCategoryPkId INTEGER, MeasurePkId INTEGER, BeginTime TEXT, EndTime TEXT,
  DiscountPercent DECIMAL, DiscountAmount DECIMAL, DiscountQty DECIMAL, DayOfWeek TEXT, Status TEXT);
INSERT INTO DiscountTemplateLine VALUES (1, 1, NULL, NULL, 2, NULL, NULL, NULL, NULL, 5, 0, 3, NULL, 'Y'),
                                        (2, 1, NULL, NULL, NULL, 1, NULL, NULL, NULL, 0, 100, 10, NULL, 'Y');
CREATE TABLE ItemDiscount (PkId INTEGER PRIMARY KEY, WarehousePkId INTEGER, BeginDate TEXT, EndDate TEXT,
  DiscountPercent DECIMAL, DiscountAmount DECIMAL, ItemPkId INTEGER, MeasurePkId INTEGER, DiscountTemplatePkId INTEGER,
  DayOfWeek TEXT, BeginTime TEXT, EndTime TEXT, Status TEXT);
INSERT INTO ItemDiscount VALUES (1, 1, '2024-01-01T00:00:00', '2099-12-31T00:00:00', 10, 0, 5, 1, 2, NULL, NULL, NULL, 'Y');

-- The stock counted at each store before the movements below (InventoryLine), with its limits: finished at 0 or less,
-- minimum (MinQty), alert (AlertQty), above the maximum (MaxQty). ItemEndQty is the balance now.
CREATE TABLE InventoryBalance (PkId INTEGER PRIMARY KEY, WarehousePkId INTEGER, ItemPkId INTEGER, Qty DECIMAL,
  UnitCost DECIMAL, MinQty DECIMAL, AlertQty DECIMAL, MaxQty DECIMAL);
INSERT INTO InventoryBalance VALUES
  (1, 1, 1, 50, 1800, 5, 10, 100), (2, 1, 2, 30, 3000, 5, 10, 25), (3, 1, 3, 5.5, 4500, 2, 5, 50),
  (4, 1, 4, 24, 3200, 5, 10, 60), (5, 1, 5, 4, 700, 5, 10, 100), (6, 1, 7, 0, 4800, 2, 4, 20),
  (7, 1, 8, 8, 2000, 3, 5, 30), (8, 2, 1, 20, 1800, 5, 10, 100), (9, 2, 2, 12, 3000, 5, 10, 40),
  (10, 3, 1, 200, 1800, 20, 50, 500), (11, 3, 2, 150, 3000, 20, 50, 500);

-- Documents: the framework's Document row of each, the sale's header, lines, payments and its stock issue
-- (InventoryHeader/Line), the order sheets' (BaseDocument, BaseOrderSheetHeader/Line).
CREATE TABLE SaleHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT,
  DocumentType TEXT, DocumentDesc TEXT, BillNumber INTEGER, CustomerPkId INTEGER, CustomerName TEXT, RetailPkId INTEGER,
  CashierPkId INTEGER, POSPkId INTEGER, SellerPkId INTEGER, TaxBillNo TEXT, TaxBillDate TEXT, TaxCustomerType TEXT,
  TaxCustomerId TEXT, TaxCustomerName TEXT, TaxQRData TEXT, TaxLottery TEXT, TotalBaseAmount DECIMAL, TotalAmount DECIMAL,
  TotalPayAmount DECIMAL, TotalAmountNonVat DECIMAL, TotalDiscountAmount DECIMAL, TotalItemDiscount DECIMAL,
  ItemDiscountPercent DECIMAL, VatAmount DECIMAL, CityTaxAmount DECIMAL, CashAmount DECIMAL, BankAmount DECIMAL,
  LoanAmount DECIMAL, VatpsAmount DECIMAL, TotalItemQty DECIMAL, TotalItemCount DECIMAL, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

CREATE TABLE SaleLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, ItemPkId INTEGER, ItemId TEXT,
  ItemName TEXT, ItemType TEXT, Barcode TEXT, MeasurePkId INTEGER, MeasureId TEXT, BaseMeasurePkId INTEGER,
  BaseMeasureQty DECIMAL, DepartmentPkId INTEGER, WarehousePkId INTEGER, VatpsCategoryId TEXT, Qty DECIMAL,
  BasePrice DECIMAL, Price DECIMAL, UnitCost DECIMAL, DiscountPercent DECIMAL, ItemDiscount DECIMAL, BaseAmount DECIMAL,
  Amount DECIMAL, AmountNonVat DECIMAL, PayAmount DECIMAL, VatAmount DECIMAL, CityTaxAmount DECIMAL, HasVat TEXT,
  HasCityTax TEXT, TotalCost DECIMAL, ProfitAmount DECIMAL, DiscountTemplatePkId INTEGER, ItemPriceChannelPkId INTEGER,
  Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

-- PaymentType CASH, BANK (BankPkId) or LOAN (CustomerPkId).
CREATE TABLE SalePaymentLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, CustomerPkId INTEGER, BankPkId INTEGER,
  BankName TEXT, PaymentType TEXT, Amount DECIMAL, PayAmount DECIMAL, ChangeAmount DECIMAL, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

CREATE TABLE InventoryHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT,
  DocumentType TEXT, DocumentDesc TEXT, WarehousePkId INTEGER, AccountPkId INTEGER, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

-- Stock movements: OutQty issued (a sale), InQty received, at a warehouse.
CREATE TABLE InventoryLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentType TEXT,
  ItemPkId INTEGER, WarehousePkId INTEGER, AccountPkId INTEGER, CostAccountPkId INTEGER, OppAccountPkId INTEGER,
  ProductPkId INTEGER, DepartmentPkId INTEGER, UnitCost DECIMAL, InQty DECIMAL DEFAULT 0, OutQty DECIMAL DEFAULT 0,
  InAmt DECIMAL DEFAULT 0, OutAmt DECIMAL DEFAULT 0, IsDebit TEXT, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

CREATE VIEW ItemEndQty AS
SELECT b.WarehousePkId, b.ItemPkId, b.UnitCost, b.MinQty, b.AlertQty, b.MaxQty,
       b.Qty + IFNULL((SELECT SUM(l.InQty - l.OutQty) FROM InventoryLine l
                       WHERE l.WarehousePkId = b.WarehousePkId AND l.ItemPkId = b.ItemPkId), 0) AS EndQty
FROM InventoryBalance b;

CREATE TABLE BaseDocument (PkId INTEGER PRIMARY KEY, DocumentDate TEXT, DocumentDesc TEXT, DocumentType TEXT,
  DocumentNumber TEXT, DocumentNumberSeriesId TEXT, BatchId TEXT, DocumentStatus TEXT, IsPosted TEXT, SystemPkId INTEGER,
  Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

-- An order sheet: what is ordered from a vendor (CustomerPkId) for a store (WarehousePkId). Its rows keep no Status: a
-- line read back has none, and the screen marks the lines it changes.
CREATE TABLE BaseOrderSheetHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT,
  DocumentDesc TEXT, DocumentType TEXT, Type TEXT, WarehousePkId INTEGER, InWarehousePkId INTEGER, CustomerPkId INTEGER,
  TotalQty DECIMAL, TotalReceiptQty DECIMAL, ReceiptDate TEXT, OrderStatus TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE BaseOrderSheetLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, ItemPkId INTEGER, ItemId TEXT, ItemName TEXT,
  ItemGroupPkId INTEGER, MeasurePkId INTEGER, MeasureId TEXT, Qty DECIMAL, ReceiptQty DECIMAL, EndQty DECIMAL, Note TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

-- The sales of the last days at the main store: 1001 and 1002 admin's of yesterday (cash; bank), 2001 user's of today
-- (cash and a loan to Их Дэлгүүр), their bill numbers after each cashier's Sequence; each issued its stock. (No row of
-- the framework's Document table: the Invoice app numbers its invoices by the year's documents.) No order sheet: the
-- app writes them.
CREATE TEMP TABLE Sale AS
SELECT column1 AS PkId, date('now', 'localtime', column2) || 'T00:00:00' AS DocumentDate,
       date('now', 'localtime', column2) || column3 AS CreatedDate, column4 AS Number, column5 AS Cashier,
       column6 AS CreatedBy, column7 AS Seller, column8 AS Customer, column9 AS CustomerName
FROM (VALUES (9001, '-1 day', 'T10:15:00', 1001, 1, 'admin', 1, NULL, NULL),
             (9002, '-1 day', 'T17:40:00', 1002, 1, 'admin', 2, NULL, NULL),
             (9003, '+0 day', 'T11:05:00', 2001, 2, 'user', 1, 12, 'Их Дэлгүүр ХХК'));

WITH Line (PkId, DocumentPkId, ItemPkId, Qty, Price) AS (VALUES
  (1, 9001, 1, 2, 2600), (2, 9001, 2, 1, 4000),
  (3, 9002, 4, 6, 4500), (4, 9002, 5, 2, 1200),
  (5, 9003, 1, 3, 2600), (6, 9003, 3, 1.5, 6000))
INSERT INTO SaleLine (PkId, DocumentPkId, DocumentDate, ItemPkId, ItemId, ItemName, ItemType, Barcode, MeasurePkId, MeasureId,
  BaseMeasurePkId, BaseMeasureQty, DepartmentPkId, WarehousePkId, Qty, BasePrice, Price, UnitCost, DiscountPercent, ItemDiscount,
  BaseAmount, Amount, HasVat, HasCityTax, Status, CreatedBy, CreatedDate)
SELECT l.PkId, l.DocumentPkId, d.DocumentDate, i.PkId, i.Id, i.Name, i.Type, i.Barcode, i.MeasurePkId, i.Measure, i.MeasurePkId,
       1, i.DepartmentPkId, 1, l.Qty, l.Price, l.Price, i.UnitCost, 0, 0, l.Price * l.Qty, l.Price * l.Qty, i.HasVat, i.HasCityTax,
       'U', d.CreatedBy, d.CreatedDate
FROM Line l JOIN temp.Sale d ON d.PkId = l.DocumentPkId JOIN RetailItem i ON i.PkId = l.ItemPkId;

-- the amounts as the app works them out (BillUtils, WITHVAT): VAT inside the price, city tax on top of the net amount
UPDATE SaleLine SET VatAmount = round(Amount * 10 / 110.0, 2), AmountNonVat = round(Amount - Amount * 10 / 110.0, 2);
UPDATE SaleLine SET CityTaxAmount = CASE HasCityTax WHEN 'Y' THEN round(AmountNonVat / 100.0, 2) ELSE 0 END;
UPDATE SaleLine SET PayAmount = Amount + CityTaxAmount, TotalCost = UnitCost * Qty, ProfitAmount = AmountNonVat - UnitCost * Qty;

INSERT INTO SaleHeader (PkId, DocumentPkId, DocumentDate, DocumentNumber, DocumentType, DocumentDesc, BillNumber, CustomerPkId,
  CustomerName, RetailPkId, CashierPkId, POSPkId, SellerPkId, TotalBaseAmount, TotalAmount, TotalPayAmount, TotalAmountNonVat,
  TotalDiscountAmount, TotalItemDiscount, ItemDiscountPercent, VatAmount, CityTaxAmount, CashAmount, BankAmount, LoanAmount,
  VatpsAmount, TotalItemQty, TotalItemCount, Status, CreatedBy, CreatedDate)
SELECT s.PkId, s.PkId, s.DocumentDate, s.Number, 'Sale', 'Гар утаснаас үүсгэсэн баримт', s.Number, s.Customer, s.CustomerName, 1,
       s.Cashier, 31, s.Seller, t.BaseAmount, t.Amount, t.PayAmount, t.AmountNonVat, 0, 0, 0, t.VatAmount, t.CityTaxAmount,
       0, 0, 0, t.PayAmount, t.Qty, t.Count, 'U', s.CreatedBy, s.CreatedDate
FROM temp.Sale s
JOIN (SELECT DocumentPkId, SUM(BaseAmount) AS BaseAmount, SUM(Amount) AS Amount, SUM(PayAmount) AS PayAmount,
             SUM(AmountNonVat) AS AmountNonVat, SUM(VatAmount) AS VatAmount, SUM(CityTaxAmount) AS CityTaxAmount,
             SUM(Qty) AS Qty, COUNT(*) AS Count FROM SaleLine GROUP BY DocumentPkId) t ON t.DocumentPkId = s.PkId;
DROP TABLE temp.Sale;

INSERT INTO SalePaymentLine (PkId, DocumentPkId, CustomerPkId, BankPkId, BankName, PaymentType, Amount, PayAmount, ChangeAmount, Status)
SELECT 1, 9001, NULL, NULL, NULL, 'CASH', TotalPayAmount, 10000, 10000 - TotalPayAmount, 'U' FROM SaleHeader WHERE PkId = 9001
UNION ALL SELECT 2, 9002, NULL, 1, 'Хаан банк', 'BANK', TotalPayAmount, TotalPayAmount, 0, 'U' FROM SaleHeader WHERE PkId = 9002
UNION ALL SELECT 3, 9003, NULL, NULL, NULL, 'CASH', 10000, 10000, 0, 'U'
UNION ALL SELECT 4, 9003, 12, NULL, NULL, 'LOAN', TotalPayAmount - 10000, TotalPayAmount - 10000, 0, 'U' FROM SaleHeader WHERE PkId = 9003;
UPDATE SaleHeader SET CashAmount = (SELECT IFNULL(SUM(Amount), 0) FROM SalePaymentLine p WHERE p.DocumentPkId = SaleHeader.PkId AND PaymentType = 'CASH'),
  BankAmount = (SELECT IFNULL(SUM(Amount), 0) FROM SalePaymentLine p WHERE p.DocumentPkId = SaleHeader.PkId AND PaymentType = 'BANK'),
  LoanAmount = (SELECT IFNULL(SUM(Amount), 0) FROM SalePaymentLine p WHERE p.DocumentPkId = SaleHeader.PkId AND PaymentType = 'LOAN');

INSERT INTO InventoryHeader (PkId, DocumentPkId, DocumentDate, DocumentNumber, DocumentType, DocumentDesc, WarehousePkId, Status)
SELECT PkId, DocumentPkId, DocumentDate, DocumentNumber, 'Sale', DocumentDesc, RetailPkId, 'U' FROM SaleHeader;
INSERT INTO InventoryLine (DocumentPkId, DocumentDate, DocumentType, ItemPkId, WarehousePkId, AccountPkId, CostAccountPkId,
  UnitCost, OutQty, OutAmt, IsDebit, Status)
SELECT l.DocumentPkId, l.DocumentDate, 'Sale', l.ItemPkId, l.WarehousePkId, i.InventoryAccountPkId, 701, l.UnitCost, l.Qty,
       l.UnitCost * l.Qty, 'N', 'U'
FROM SaleLine l JOIN RetailItem i ON i.PkId = l.ItemPkId;

-- Bill designs (BillDesign) and their lines the printer works from (PortableBillDesign, downloaded to the phone): each
-- line a field of a model (FieldModel = the table of the bill's data set), its width and place; IsList repeats it per row.
CREATE TABLE BillDesign (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT,
  ModifiedDate TEXT);
INSERT INTO BillDesign (PkId, Id, Name) VALUES (1, 'SALE58', 'Борлуулалтын баримт 58мм');

CREATE TABLE PortableBillDesign (PkId INTEGER PRIMARY KEY, BillDesignPkId INTEGER, ViewOrder INTEGER, FieldViewOrder INTEGER,
  FieldModel TEXT, FieldName TEXT, FieldValue TEXT, Length INTEGER, Alignment TEXT, PadChar TEXT, Format TEXT, IsList TEXT,
  IsQrCode TEXT, IsBold TEXT DEFAULT 'N', FontSize INTEGER DEFAULT 0, QrSize INTEGER DEFAULT 0, VisibleCheckFieldName TEXT, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO PortableBillDesign (PkId, BillDesignPkId, ViewOrder, FieldViewOrder, FieldModel, FieldName, FieldValue, Length,
  Alignment, PadChar, Format, IsList, IsQrCode, VisibleCheckFieldName, Status) VALUES
  (1, 1, 1, 1, 'SaleHeader', 'CompanyName', NULL, 32, 'Left', ' ', NULL, 'N', 'N', NULL, 'Y'),
  (2, 1, 2, 1, 'SaleHeader', NULL, 'Баримт:', 8, 'Left', ' ', NULL, 'N', 'N', NULL, 'Y'),
  (3, 1, 2, 2, 'SaleHeader', 'DocumentNumber', NULL, 24, 'Right', ' ', NULL, 'N', 'N', NULL, 'Y'),
  (4, 1, 3, 1, 'SaleLine', 'ItemName', NULL, 16, 'Left', ' ', NULL, 'Y', 'N', NULL, 'Y'),
  (5, 1, 3, 2, 'SaleLine', 'Qty', NULL, 5, 'Right', ' ', '#,##0.##', 'Y', 'N', NULL, 'Y'),
  (6, 1, 3, 3, 'SaleLine', 'PayAmount', NULL, 11, 'Right', ' ', '#,##0', 'Y', 'N', NULL, 'Y'),
  (7, 1, 4, 1, 'SaleHeader', NULL, 'Нийт дүн:', 12, 'Left', ' ', NULL, 'N', 'N', NULL, 'Y'),
  (8, 1, 4, 2, 'SaleHeader', 'TotalPayAmount', NULL, 20, 'Right', ' ', '#,##0', 'N', 'N', NULL, 'Y'),
  (9, 1, 5, 1, 'SaleHeader', NULL, 'ДДТД:', 6, 'Left', ' ', NULL, 'N', 'N', 'TaxBillNo', 'Y'),
  (10, 1, 5, 2, 'SaleHeader', 'TaxBillNo', NULL, 26, 'Right', ' ', NULL, 'N', 'N', 'TaxBillNo', 'Y'),
  (11, 1, 6, 1, 'SaleHeader', 'TaxQRData', NULL, 32, 'Left', ' ', NULL, 'N', 'Y', 'TaxQRData', 'Y');
