-- The Invoice app's tables (named like the 006 entities, columns like the properties the app reads or writes) and two
-- small organizations that invoice each other: Солмевик ХХК (the user admin's, a VAT payer) and Номин Трейд ХХК (the
-- user user's). An organization's received invoices are the invoices other organizations issued to a customer of its
-- registry number. Invoices are unpaid (PaymentStatus S; overdue once their DueDate has passed), paid (P) or
-- cancelled (C).

-- The app's settings, read at login (Configuration rows of its SystemName). Prices hold VAT (ItemTaxMethod WITHVAT).
INSERT INTO Configuration (Id, Name, Value, DefaultValue, SystemName, Status) VALUES
  ('IsVatPayer', 'НӨАТ төлөгч эсэх', 'Y', 'N', 'InvoiceMobile', 'Y'),
  ('VatPercent', 'НӨАТ-ын хувь', '10', '10', 'InvoiceMobile', 'Y'),
  ('ItemTaxMethod', 'Барааны татвар тооцох арга', 'WITHVAT', 'WITHVAT', 'InvoiceMobile', 'Y'),
  ('UseDocumentNumbering', 'Баримтын дугаарлалт ашиглах эсэх', 'Y', 'N', 'InvoiceMobile', 'Y'),
  ('SystemCurrencyId', 'Үндсэн валют', 'MNT', 'MNT', 'InvoiceMobile', 'Y'),
  ('MobileUseSmsAPI', 'Утсаар бүртгүүлэх, нууц үг сэргээх эсэх', 'Y', 'N', 'InvoiceMobile', 'Y');

-- The app's menus, kept as 01_framework.sql describes (its own PkIds from 2001, ViewOrder below the shared Home's 80).
-- In the navigation: InvoiceActivity, the home dashboard, which opens inside the main screen; the lists of customers,
-- employees, items, banks and bank accounts; the company settings, the invoice design and the report. An entry form
-- reads its permissions by its list's ActivityId (CustomerList), the list by the same without "List" (Customer): those
-- menus are not shown. AddInvoice is the invoice form's.
WITH m (n, Id, Name, Class, Nav) AS (VALUES (1, 'InvoiceActivity', 'Нэхэмжлэх', 'InvoiceActivity', 'Y'),
             (2, 'CustomerList', 'Харилцагч', 'CustomerListActivity', 'Y'),
             (3, 'EmployeeList', 'Ажилтан', 'EmployeeListActivity', 'Y'),
             (4, 'ItemList', 'Бараа', 'ItemListActivity', 'Y'),
             (5, 'BankList', 'Банк', 'BankListActivity', 'Y'),
             (6, 'BankAccountList', 'Банкны данс', 'BankAccountListActivity', 'Y'),
             (7, 'CompanyDetail', 'Байгууллагын мэдээлэл', 'CompanyDetailActivity', 'Y'),
             (8, 'InvoiceDesign', 'Нэхэмжлэхийн загвар', 'InvoiceDesignActivity', 'Y'),
             (9, 'InvoiceDashboardIM', 'Тайлан', 'InvoiceDashboardActivity', 'Y'),
             (10, 'Customer', 'Харилцагч бүртгэх', NULL, 'N'),
             (11, 'Employee', 'Ажилтан бүртгэх', NULL, 'N'),
             (12, 'Item', 'Бараа бүртгэх', NULL, 'N'),
             (13, 'Bank', 'Банк бүртгэх', NULL, 'N'),
             (14, 'BankAccount', 'Данс бүртгэх', NULL, 'N'),
             (15, 'AddInvoice', 'Нэхэмжлэх бичих', 'MainInvoice', 'N'))
INSERT INTO Menu (PkId, Id, Name, LinkSource, MenuType, ShowInNavbar, SortedOrder, SystemName, ViewOrder, HasSeperator, Status, MenuId)
SELECT 2000 + n, Id, Name, CASE WHEN Class IS NULL THEN NULL ELSE 'SolmeVik.InvoiceMobile;SolmeVik.InvoiceMobile.' || Class END,
       'Form', Nav, substr('0' || n, -2), 'InvoiceMobile', n, 'N', 'Y', 2000 + n
FROM m;

-- Their permissions: each user keeps his own organization's invoices and data, so both groups (1 Administrators,
-- 2 Users) get them all; only administrators add or change banks, which all organizations share.
WITH Grant (MenuPkId, Permission, PermissionName, ForUsers) AS (VALUES
  (2001, 'View', 'View', 1), (2007, 'View', 'View', 1), (2008, 'View', 'View', 1), (2009, 'View', 'View', 1),
  (2002, 'View', 'View', 1), (2002, 'Edit', 'Edit', 1), (2002, 'Delete', 'Delete', 1),
  (2003, 'View', 'View', 1), (2003, 'Edit', 'Edit', 1), (2003, 'Delete', 'Delete', 1),
  (2004, 'View', 'View', 1), (2004, 'Edit', 'Edit', 1), (2004, 'Delete', 'Delete', 1),
  (2005, 'View', 'View', 1), (2005, 'Edit', 'Edit', 0), (2005, 'Delete', 'Delete', 0),
  (2006, 'View', 'View', 1), (2006, 'Edit', 'Edit', 1), (2006, 'Delete', 'Delete', 1),
  (2010, 'Add', 'New', 1), (2010, 'Edit', 'Edit', 1), (2010, 'Delete', 'Delete', 1),
  (2011, 'Add', 'New', 1), (2011, 'Edit', 'Edit', 1), (2011, 'Delete', 'Delete', 1),
  (2012, 'Add', 'New', 1), (2012, 'Edit', 'Edit', 1), (2012, 'Delete', 'Delete', 1),
  (2013, 'Add', 'New', 0), (2013, 'Edit', 'Edit', 0), (2013, 'Delete', 'Delete', 0),
  (2014, 'Add', 'New', 1), (2014, 'Edit', 'Edit', 1), (2014, 'Delete', 'Delete', 1),
  (2015, 'N', 'New', 1), (2015, 'E', 'Edit', 1), (2015, 'D', 'Delete', 1))
INSERT INTO MenuPermission (UserGroupPkId, MenuPkId, Permission, PermissionName, Status)
SELECT 1, MenuPkId, Permission, PermissionName, 'Y' FROM Grant
UNION ALL SELECT 2, MenuPkId, Permission, PermissionName, 'Y' FROM Grant WHERE ForUsers = 1;

-- The lookups (code edits) of the invoice form and the bank account form: the list each opens and the rows it fills with.
WITH c (Id, Name, Entry, List, Model) AS (VALUES ('CustomerIM', 'Харилцагч', 'CustomerActivity', 'CustomerListActivity', 'Customer'),
             ('Employee', 'Ажилтан', 'EmployeeActivity', 'EmployeeListActivity', 'Employee'),
             ('BankAccount', 'Банкны данс', 'BankAccountActivity', 'BankAccountListActivity', 'BankAccountView'),
             ('Bank', 'Банк', 'BankActivity', 'BankListActivity', 'Bank'),
             ('Item', 'Бараа', 'ItemActivity', 'ItemListActivity', 'ItemView'))
INSERT INTO CodeEditConfig (Id, Name, EntryAssemblyName, EntryClassName, ListAssemblyName, ListClassName, ListModelName,
  ModelName, SystemName)
SELECT Id, Name, 'SolmeVik.InvoiceMobile', 'SolmeVik.InvoiceMobile.' || Entry, 'SolmeVik.InvoiceMobile',
       'SolmeVik.InvoiceMobile.' || List, Model, Model, 'InvoiceMobile'
FROM c;

-- A user's organization (the sign-in's additional model): its user, phone (Mobile, the sign-up's and the password
-- recovery's key) and the stamp and logo its invoices carry (pictures as base64).
CREATE TABLE Organization (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, RegistryNumber TEXT, FinancialStamp TEXT,
  Logo TEXT, UserPkId INTEGER, Mobile TEXT, IsVatPayer TEXT, Email TEXT, Address TEXT, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO Organization (PkId, Id, Name, RegistryNumber, FinancialStamp, Logo, UserPkId, Mobile, IsVatPayer, Email, Address, Status)
VALUES (1, 'SOLMEVIK', 'Солмевик ХХК', '5123456', 'iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGPQytsCAAISAU0+l5JuAAAAAElFTkSuQmCC',
        'iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGPQytsCAAISAU0+l5JuAAAAAElFTkSuQmCC', 1, '99112233', 'Y',
        'info@solmevik.mn', 'Улаанбаатар, Сүхбаатар дүүрэг', 'U'),
       (2, 'NOMIN', 'Номин Трейд ХХК', '2765432', NULL, NULL, 2, '88112233', 'N', 'info@nomin.mn', 'Улаанбаатар, Баянгол дүүрэг', 'U');

-- Customers, each an organization's own (OrganizationPkId); one of Солмевик's is Номин Трейд and the other way round.
CREATE TABLE Customer (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, ViewId TEXT, LastName TEXT, RegistryNumber TEXT,
  IsCitizen TEXT, OrganizationPkId INTEGER, IsVatPayer TEXT, CustomerType TEXT, CustomerGroupPkId INTEGER,
  ActiveStatus TEXT, Address TEXT, PhoneNumber TEXT, Mobile TEXT, Email TEXT, Latitude INTEGER, Longitude INTEGER,
  AimagPkId INTEGER, SoumPkId INTEGER, KhorooPkId INTEGER, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO Customer (PkId, Id, Name, RegistryNumber, IsCitizen, OrganizationPkId, CustomerType, CustomerGroupPkId,
  ActiveStatus, Address, PhoneNumber, Email, Status) VALUES
  (1, '2765432', 'Номин Трейд ХХК', '2765432', 'O', 1, 'C', 3, 'Y', 'Баянгол дүүрэг', '88112233', 'info@nomin.mn', 'U'),
  (2, '3344556', 'Говь ХХК', '3344556', 'O', 1, 'C', 3, 'Y', 'Хан-Уул дүүрэг', '99887766', 'info@gobi.mn', 'U'),
  (3, 'УБ90010112', 'Болд Дорж', 'УБ90010112', 'P', 1, 'C', 3, 'Y', 'Чингэлтэй дүүрэг', '95112233', 'bold@mail.mn', 'U'),
  (4, '5123456', 'Солмевик ХХК', '5123456', 'O', 2, 'C', 3, 'Y', 'Сүхбаатар дүүрэг', '99112233', 'info@solmevik.mn', 'U');

-- Employees who write the invoices (a signature picture as base64).
CREATE TABLE Employee (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, LastName TEXT, RegistryNumber TEXT, PhoneNumber TEXT,
  Email TEXT, Signature TEXT, OrganizationPkId INTEGER, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO Employee (PkId, Id, Name, OrganizationPkId, Status) VALUES
  (1, 'Бат', 'Бат', 1, 'U'), (2, 'Сараа', 'Сараа', 1, 'U'), (3, 'Дорж', 'Дорж', 2, 'U');

-- Banks, shared by all organizations (a picture as base64).
CREATE TABLE Bank (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, ActiveStatus TEXT, Picture TEXT, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO Bank (PkId, Id, Name, ActiveStatus, Status) VALUES
  (1, 'KHAN', 'Хаан банк', 'Y', 'U'), (2, 'GOLOMT', 'Голомт банк', 'Y', 'U'), (3, 'TDB', 'Худалдаа хөгжлийн банк', 'Y', 'U');

-- An organization's bank accounts: Id is the account number, Name its holder.
CREATE TABLE BankAccount (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, BankPkId INTEGER, OrganizationPkId INTEGER,
  Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO BankAccount (PkId, Id, Name, BankPkId, OrganizationPkId, Status) VALUES
  (1, '5001234567', 'Солмевик ХХК', 1, 1, 'U'), (2, '1102003004', 'Солмевик ХХК', 2, 1, 'U'),
  (3, '4009001122', 'Номин Трейд ХХК', 3, 2, 'U');

CREATE VIEW BankAccountView AS
SELECT a.PkId, a.Id, a.Name, a.BankPkId, b.Id AS BankId, b.Name AS BankName, o.Name AS CompanyName, a.OrganizationPkId,
       a.Status, a.CreatedBy, a.CreatedDate, a.ModifiedBy, a.ModifiedDate
FROM BankAccount a LEFT JOIN Bank b ON b.PkId = a.BankPkId LEFT JOIN Organization o ON o.PkId = a.OrganizationPkId;

-- Items are the Item table the restaurant's data makes (and its ItemView, which shows every column of Item), with the
-- invoice's columns added; an organization's items are those of its OrganizationPkId, which the restaurant's have not.
-- The item form sends SalePrice as the text it shows (12,500): ItemView reads it as a number with its commas.
ALTER TABLE Item ADD COLUMN OrganizationPkId INTEGER;
ALTER TABLE Item ADD COLUMN Barcode TEXT;
ALTER TABLE Item ADD COLUMN Type TEXT;
ALTER TABLE Item ADD COLUMN ItemGroupPkId INTEGER;
ALTER TABLE Item ADD COLUMN ItemCategoryPkId INTEGER;
ALTER TABLE Item ADD COLUMN BrandPkId INTEGER;

-- Invoices: a Document row (the framework's table) with the header and lines keyed by its PkId (DocumentPkId).
CREATE TABLE IssuedInvoiceHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentDesc TEXT,
  DocumentNumber TEXT, DocumentType TEXT, DueDate TEXT, OrganizationPkId INTEGER, CustomerPkId INTEGER, EmployeePkId INTEGER,
  BankAccountPkId INTEGER, BankAccountNumber TEXT, PaymentStatus TEXT, CurrencyId TEXT, VatAmount DECIMAL,
  AmountNonVat DECIMAL, TotalAmount DECIMAL, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE IssuedInvoiceLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, ItemPkId INTEGER, ItemId TEXT,
  ItemName TEXT, Qty DECIMAL, Price DECIMAL, PriceNonVat DECIMAL, VatAmount DECIMAL, AmountNonVat DECIMAL, Amount DECIMAL,
  PayAmount DECIMAL, HasVat TEXT, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

-- The server works out VAT as the app's InventoryUtils does, prices holding it: a VAT payer's line carries
-- Amount * VatPercent / (100 + VatPercent), and the header the sum of its lines.
CREATE VIEW InvoiceVatPercent AS
SELECT o.PkId AS OrganizationPkId, CASE WHEN o.IsVatPayer = 'Y' THEN CAST(c.Value AS REAL) ELSE 0 END AS Percent
FROM Organization o, Configuration c WHERE c.Id = 'VatPercent' AND c.SystemName = 'InvoiceMobile';

CREATE TRIGGER IssuedInvoiceLineVat AFTER INSERT ON IssuedInvoiceLine
BEGIN
  UPDATE IssuedInvoiceLine SET
    VatAmount = round(Amount * (SELECT v.Percent FROM IssuedInvoiceHeader h JOIN InvoiceVatPercent v ON v.OrganizationPkId = h.OrganizationPkId
                                WHERE h.DocumentPkId = NEW.DocumentPkId) / (100 + (SELECT v.Percent FROM IssuedInvoiceHeader h
                                JOIN InvoiceVatPercent v ON v.OrganizationPkId = h.OrganizationPkId WHERE h.DocumentPkId = NEW.DocumentPkId)), 2),
    HasVat = CASE WHEN (SELECT v.Percent FROM IssuedInvoiceHeader h JOIN InvoiceVatPercent v ON v.OrganizationPkId = h.OrganizationPkId
                        WHERE h.DocumentPkId = NEW.DocumentPkId) > 0 THEN 'Y' ELSE 'N' END
  WHERE PkId = NEW.PkId;
  UPDATE IssuedInvoiceLine SET AmountNonVat = Amount - VatAmount, PriceNonVat = round((Amount - VatAmount) / Qty, 2)
  WHERE PkId = NEW.PkId AND Qty <> 0;
END;
CREATE TRIGGER IssuedInvoiceLineVatChanged AFTER UPDATE OF Amount ON IssuedInvoiceLine
BEGIN
  UPDATE IssuedInvoiceLine SET
    VatAmount = CASE WHEN HasVat = 'Y' THEN round(Amount * (SELECT v.Percent FROM IssuedInvoiceHeader h JOIN InvoiceVatPercent v
                ON v.OrganizationPkId = h.OrganizationPkId WHERE h.DocumentPkId = NEW.DocumentPkId) / (100 + (SELECT v.Percent
                FROM IssuedInvoiceHeader h JOIN InvoiceVatPercent v ON v.OrganizationPkId = h.OrganizationPkId
                WHERE h.DocumentPkId = NEW.DocumentPkId)), 2) ELSE 0 END
  WHERE PkId = NEW.PkId;
  UPDATE IssuedInvoiceLine SET AmountNonVat = Amount - VatAmount WHERE PkId = NEW.PkId;
END;

-- The header's totals follow its lines (an invoice saved, or a line deleted).
CREATE VIEW InvoiceLineTotal AS
SELECT DocumentPkId, IFNULL(SUM(Amount), 0) AS Amount, IFNULL(SUM(VatAmount), 0) AS VatAmount, IFNULL(SUM(Qty), 0) AS Qty
FROM IssuedInvoiceLine GROUP BY DocumentPkId;
CREATE TRIGGER IssuedInvoiceHeaderVat AFTER INSERT ON IssuedInvoiceLine
BEGIN
  UPDATE IssuedInvoiceHeader SET VatAmount = t.VatAmount, AmountNonVat = t.Amount - t.VatAmount
  FROM InvoiceLineTotal t WHERE t.DocumentPkId = NEW.DocumentPkId AND IssuedInvoiceHeader.DocumentPkId = NEW.DocumentPkId;
END;
CREATE TRIGGER IssuedInvoiceHeaderVatChanged AFTER UPDATE OF VatAmount ON IssuedInvoiceLine
BEGIN
  UPDATE IssuedInvoiceHeader SET VatAmount = t.VatAmount, AmountNonVat = t.Amount - t.VatAmount
  FROM InvoiceLineTotal t WHERE t.DocumentPkId = NEW.DocumentPkId AND IssuedInvoiceHeader.DocumentPkId = NEW.DocumentPkId;
END;
CREATE TRIGGER IssuedInvoiceHeaderVatDeleted AFTER DELETE ON IssuedInvoiceLine
BEGIN
  UPDATE IssuedInvoiceHeader SET VatAmount = IFNULL((SELECT VatAmount FROM InvoiceLineTotal WHERE DocumentPkId = OLD.DocumentPkId), 0),
    AmountNonVat = IFNULL((SELECT Amount - VatAmount FROM InvoiceLineTotal WHERE DocumentPkId = OLD.DocumentPkId), 0)
  WHERE DocumentPkId = OLD.DocumentPkId;
END;

-- The received invoices' side of the same rows (ReceivedInvoiceHeader and -Line, the received form's entities).
CREATE VIEW ReceivedInvoiceHeader AS SELECT * FROM IssuedInvoiceHeader;
CREATE VIEW ReceivedInvoiceLine AS SELECT * FROM IssuedInvoiceLine;

-- Each invoice as the lists show it (InvoiceDocumentListModel): with its customer, employee and the bank account to pay
-- to; Overdue Y when unpaid past its DueDate (OverFlowDate: by how many days).
CREATE VIEW InvoiceDocumentList AS
SELECT h.DocumentPkId, h.DocumentDate, h.DocumentNumber, IFNULL(d.DocumentDesc, '') AS DocumentDesc, h.DocumentType,
  IFNULL(d.Status, 'U') AS DocumentStatus, h.DueDate,
  CASE WHEN h.PaymentStatus = 'S' AND date(h.DueDate) < date('now', 'localtime')
       THEN CAST(julianday(date('now', 'localtime')) - julianday(date(h.DueDate)) AS INTEGER) || ' хоног' ELSE '' END AS OverFlowDate,
  CASE WHEN h.PaymentStatus = 'S' AND date(h.DueDate) < date('now', 'localtime') THEN 'Y' ELSE 'N' END AS Overdue,
  h.EmployeePkId, IFNULL(e.Name, '') AS EmployeeName, h.OrganizationPkId, o.Name AS OrganizationName,
  o.RegistryNumber, c.RegistryNumber AS CustomerRegistryNumber, h.CustomerPkId, c.Id AS CustomerId, c.Name AS CustomerName,
  IFNULL(a.BankPkId, 0) AS BankPkId, IFNULL(a.BankId, '') AS BankId, IFNULL(a.BankName, '') AS BankName,
  IFNULL(a.Id, '') AS BankAccountNumber, IFNULL(a.Name, '') AS AccountHolderName, h.PaymentStatus,
  IFNULL(h.CurrencyId, 'MNT') AS CurrencyId, IFNULL(h.VatAmount, 0) AS VatAmount, IFNULL(h.AmountNonVat, 0) AS AmountNonVat,
  IFNULL(h.TotalAmount, 0) AS TotalAmount, IFNULL(t.Qty, 0) AS TotalQty, IFNULL(h.VatAmount, 0) AS TotalVatAmount,
  h.Status, h.CreatedBy, h.CreatedDate, h.ModifiedBy, h.ModifiedDate
FROM IssuedInvoiceHeader h
LEFT JOIN Document d ON d.PkId = h.DocumentPkId
LEFT JOIN Organization o ON o.PkId = h.OrganizationPkId
LEFT JOIN Customer c ON c.PkId = h.CustomerPkId
LEFT JOIN Employee e ON e.PkId = h.EmployeePkId
LEFT JOIN BankAccountView a ON a.PkId = h.BankAccountPkId
LEFT JOIN InvoiceLineTotal t ON t.DocumentPkId = h.DocumentPkId;

-- A received invoice is shown by the organization that sent it (its registry number and name in the customer's place).
CREATE VIEW ReceivedInvoiceDocumentList AS
SELECT l.DocumentPkId, l.DocumentDate, l.DocumentNumber, l.DocumentDesc, l.DocumentType, l.DocumentStatus, l.DueDate,
  l.OverFlowDate, l.Overdue, l.EmployeePkId, l.EmployeeName, l.OrganizationPkId, l.CustomerRegistryNumber AS ReceiverRegistryNumber,
  l.RegistryNumber AS CustomerRegistryNumber, l.OrganizationPkId AS CustomerPkId, l.RegistryNumber AS CustomerId,
  l.OrganizationName AS CustomerName, l.BankPkId, l.BankId, l.BankName, l.BankAccountNumber, l.AccountHolderName,
  l.PaymentStatus, l.CurrencyId, l.VatAmount, l.AmountNonVat, l.TotalAmount, l.TotalQty, l.TotalVatAmount, l.Status,
  l.CreatedBy, l.CreatedDate, l.ModifiedBy, l.ModifiedDate
FROM InvoiceDocumentList l;

-- The invoices: Солмевик's to its customers (one of each state today, one overdue, two paid a year and two years ago for
-- the yearly chart) and Номин Трейд's to Солмевик (Солмевик's received ones). Numbers as Document/GetNextDocumentNumber
-- gives them: IssuedInvoice-<year>-<n>.
CREATE TEMP TABLE InvoiceSeed (PkId INTEGER, Days INTEGER, Due INTEGER, Org INTEGER, Customer INTEGER, Employee INTEGER,
  Account INTEGER, Payment TEXT, Day TEXT);
INSERT INTO InvoiceSeed (PkId, Days, Due, Org, Customer, Employee, Account, Payment, Day) VALUES
  (101, 0, 3, 1, 1, 1, 1, 'S', NULL), (102, 0, 3, 1, 2, 2, 2, 'S', NULL), (103, -20, -17, 1, 2, 1, 1, 'S', NULL),
  (104, 0, 3, 1, 3, 1, 1, 'P', NULL), (105, 0, 3, 1, 1, 2, 1, 'C', NULL),
  (106, 0, 3, 1, 2, 1, 1, 'P', (strftime('%Y', 'now', 'localtime') - 1) || '-05-10'),
  (107, 0, 3, 1, 2, 1, 1, 'P', (strftime('%Y', 'now', 'localtime') - 2) || '-11-15'),
  (201, 0, 5, 2, 4, 3, 3, 'S', NULL), (202, -30, -25, 2, 4, 3, 3, 'S', NULL), (203, 0, 5, 2, 4, 3, 3, 'P', NULL),
  (204, 0, 5, 2, 4, 3, 3, 'C', NULL);
UPDATE InvoiceSeed SET Day = date('now', 'localtime', Days || ' days') WHERE Day IS NULL;

INSERT INTO Document (PkId, DocumentDate, DocumentDesc, DocumentType, Status, DocumentNumber, BatchId, SystemName, CreatedBy, CreatedDate)
SELECT PkId, Day || 'T10:00:00', 'Гар утаснаас үүсгэсэн нэхэмжлэх', 'IssuedInvoice', 'U',
       'IssuedInvoice-' || strftime('%Y', Day) || '-' || substr('0000' || ROW_NUMBER() OVER (PARTITION BY strftime('%Y', Day) ORDER BY Day, PkId), -5),
       'Mobile' || PkId, 'InvoiceMobile', CASE Org WHEN 1 THEN 'admin' ELSE 'user' END, Day || 'T10:00:00'
FROM InvoiceSeed;

INSERT INTO IssuedInvoiceHeader (PkId, DocumentPkId, DocumentDate, DocumentDesc, DocumentNumber, DocumentType, DueDate,
  OrganizationPkId, CustomerPkId, EmployeePkId, BankAccountPkId, PaymentStatus, CurrencyId, TotalAmount, Status, CreatedBy, CreatedDate)
SELECT d.PkId, d.PkId, d.DocumentDate, d.DocumentDesc, d.DocumentNumber, d.DocumentType, date(i.Day, (i.Due - i.Days) || ' days') || 'T00:00:00',
       i.Org, i.Customer, i.Employee, i.Account, i.Payment, 'MNT', 0, 'U', d.CreatedBy, d.CreatedDate
FROM Document d JOIN InvoiceSeed i ON i.PkId = d.PkId;
DROP TABLE InvoiceSeed;

-- Their lines (the VAT comes from the triggers above); the header's TotalAmount is the sum of the lines, as the form saves it.
INSERT INTO IssuedInvoiceLine (PkId, DocumentPkId, ItemPkId, ItemId, ItemName, Qty, Price, Amount, PayAmount, Status, CreatedBy, CreatedDate)
SELECT l.PkId, l.DocumentPkId, NULL, l.ItemId, l.ItemName, l.Qty, l.Price, l.Qty * l.Price, l.Qty * l.Price, 'U', h.CreatedBy, h.CreatedDate
FROM (SELECT column1 AS PkId, column2 AS DocumentPkId, column3 AS ItemId, column4 AS ItemName, column5 AS Qty, column6 AS Price
      FROM (VALUES (1, 101, 'P001', 'Цаас A4', 2, 15000), (2, 101, 'P002', 'Принтерийн хор', 1, 25000),
             (3, 102, 'P003', 'Бал', 3, 12000), (4, 103, 'P004', 'Хавтас', 2, 22000), (5, 104, 'P005', 'Тэмдэглэлийн дэвтэр', 1, 11000),
             (6, 105, 'P006', 'Үзэг', 4, 5500), (7, 106, 'P001', 'Цаас A4', 2, 16500), (8, 107, 'P001', 'Цаас A4', 2, 11000),
             (9, 201, 'N001', 'Ус 0.5л', 10, 3300), (10, 202, 'N002', 'Жүүс 1л', 5, 3300), (11, 203, 'N003', 'Чихэр', 4, 2200),
             (12, 204, 'N004', 'Жигнэмэг', 2, 2200))) AS l
JOIN IssuedInvoiceHeader h ON h.DocumentPkId = l.DocumentPkId;
UPDATE IssuedInvoiceHeader SET TotalAmount = t.Amount FROM InvoiceLineTotal t WHERE t.DocumentPkId = IssuedInvoiceHeader.DocumentPkId;

-- The invoice design an organization chose (Invoice/SetReport).
CREATE TABLE InvoiceReport (PkId INTEGER PRIMARY KEY, OrganizationPkId INTEGER, ReportId TEXT, Name TEXT, Report TEXT,
  CreatedBy TEXT, CreatedDate TEXT);

-- What would have been sent to a customer by e-mail (Invoice/SendInvoiceDocument): there is no mail server.
CREATE TABLE InvoiceSendLog (PkId INTEGER PRIMARY KEY, OrganizationPkId INTEGER, CustomerPkId INTEGER, Email TEXT,
  DocumentPkId INTEGER, DocumentNumber TEXT, CreatedDate TEXT);
