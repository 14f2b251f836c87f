-- The HR Employee app's company part (after 24_hr.sql, whose company, departments and employees it uses): meetings,
-- wishes and petitions, policies, news, the organization's profile, the directory and teams, anniversaries, the honour
-- board, videos, trainings, supplies and the canteen. Its own rows take PkIds from 1200; dates are relative to today.

-- Constants of the screens: a meeting's and a wish's states, an employee's state in the directory.
INSERT INTO Constant (Id, Name, SystemName, Type, Value) VALUES
  ('Waiting', 'Хүлээгдэж буй', 'HREmployeeMobile', 'MeetingStatus', 'Waiting'),
  ('Started', 'Эхэлсэн', 'HREmployeeMobile', 'MeetingStatus', 'Started'),
  ('Finished', 'Дууссан', 'HREmployeeMobile', 'MeetingStatus', 'Finished'),
  ('NewWishlist', 'Шинэ', 'HREmployeeMobile', 'WishlistStatus', 'NewWishlist'),
  ('Reviewing', 'Хянагдаж буй', 'HREmployeeMobile', 'WishlistStatus', 'Reviewing'),
  ('Resolved', 'Шийдвэрлэсэн', 'HREmployeeMobile', 'WishlistStatus', 'Resolved'),
  ('Working', 'Ажиллаж буй', 'HREmployeeMobile', 'EmployeeState', 'Working'),
  ('Vacation', 'Ээлжийн амралттай', 'HREmployeeMobile', 'EmployeeState', 'Vacation');

-- The menus (as 24_hr.sql keeps them): two sub menus on Home's tiles, after the others. Company lists the company's
-- information and directory (the older generic employee and team lists among them), Services the employee's services.
WITH m (PkId, Id, Name, Link, Parent, ViewOrder) AS (VALUES
  (1200, 'Company', 'Байгууллага', NULL, 180, 200),
  (1201, 'Services', 'Ажилтны үйлчилгээ', NULL, 180, 201),
  (1211, 'CompanyPolicy', 'Дүрэм, журам', 'Activities.PolicyListActivity', 1200, 211),
  (1212, 'OfficialNews', 'Мэдээ, мэдээлэл', 'Activities.OfficialNewsListActivity', 1200, 212),
  (1213, 'Organization', 'Компани', 'Activities.OrganizationActivity', 1200, 213),
  (1214, 'Department', 'Хэлтэс, тасаг', 'Activities.DepartmentListActivity', 1200, 214),
  (1215, 'Anniversary', 'Өнөөдөр', 'Activities.AnniversaryActivity', 1200, 215),
  (1216, 'RewardedEmployee', 'Хүндэт самбар', 'Activities.RewardedEmployeeListActivity', 1200, 216),
  (1217, 'VideoFile', 'Видео бичлэг', 'Activities.VideoFileListActivity', 1200, 217),
  (1218, 'OrganizationEmployee', 'Ажилтнууд', 'Activities.EmployeeAllListActivity', 1200, 218),
  (1219, 'OrganizationTeam', 'Багууд', 'Activities.TeamListActivity', 1200, 219),
  (1220, 'Employee', 'Ажилтнуудын жагсаалт', 'EmployeeListActivity', 1200, 220),
  (1221, 'Team', 'Багуудын жагсаалт', 'TeamListActivity', 1200, 221),
  (1231, 'Meeting', 'Хурал', 'Activities.MeetingListActivity', 1201, 231),
  (1232, 'Wishlist', 'Хүсэлт, өргөдөл', 'Activities.EmployeeWishlistListActivity', 1201, 232),
  (1233, 'Seminar', 'Сургалт, семинар', 'Activities.EmployeeSeminarListActivity', 1201, 233),
  (1234, 'EmployeeSupplyList', 'Хангамжийн материал', 'Activities.EmployeeSupplyListActivity', 1201, 234),
  (1235, 'EmployeeSupply', 'Хөнгөлөлт, хангамж', 'Activities.EmployeeSupplyActivity', 1201, 235),
  (1236, 'FoodOrder', 'Хоол захиалга', 'Activities.FoodOrderActivity', 1201, 236),
  (1237, 'FoodOrderList', 'Хоол захиалгын жагсаалт', 'Activities.FoodOrderListActivity', 1201, 237))
INSERT INTO Menu (PkId, Id, Name, ImageSource, LinkSource, MenuType, ParentPkId, ShowInNavbar, SortedOrder, SystemName, ViewOrder, HasSeperator, Status, MenuId)
SELECT PkId, Id, Name, 'ic_list', CASE WHEN Link IS NOT NULL THEN 'SolmeVik.HREmployeeMobile;SolmeVik.HREmployeeMobile.' || Link END,
       CASE WHEN Link IS NULL THEN 'SubMenu' ELSE 'Form' END, Parent, 'N', CAST(PkId AS TEXT), 'HREmployeeMobile', ViewOrder, 'N', 'Y', PkId
FROM m;

-- Their permissions: both groups see the tiles and screens, but for the canteen's order list (directors, 1); the
-- directory shows every contact field; directors may edit the generic employee and team rows.
WITH g (PkId) AS (VALUES (1), (2)), p (Code) AS (VALUES ('ViewId'), ('ViewEmail'), ('ViewMobile'), ('ViewPosition'))
INSERT INTO MenuPermission (UserGroupPkId, MenuPkId, Permission, PermissionName, Status)
SELECT g.PkId, m.PkId, CASE WHEN m.MenuType = 'SubMenu' THEN 'ViewTile' ELSE 'View' END, 'View', 'Y'
FROM Menu m CROSS JOIN g WHERE m.PkId BETWEEN 1200 AND 1299 AND (g.PkId = 1 OR m.PkId <> 1237)
UNION ALL SELECT g.PkId, 1218, p.Code, p.Code, 'Y' FROM g CROSS JOIN p
UNION ALL SELECT 1, 1220, 'Edit', 'Edit', 'Y' UNION ALL SELECT 1, 1221, 'Edit', 'Edit', 'Y';

-- An employee without HR data (the other organization's) has no vacation days: the employee lists read them as a number.
UPDATE Employee SET VacationDay = 0 WHERE VacationDay IS NULL;

-- The director's birthday is today (his day and month; the year kept), for the anniversaries.
UPDATE EmployeeDetail SET BirthDate = '1980' || strftime('-%m-%d', 'now', 'localtime') || 'T00:00:00' WHERE PkId = 1;

-- The organization's profile: what the company screen shows besides 24_hr.sql's columns.
CREATE TABLE BusinessType (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT);
INSERT INTO BusinessType VALUES (1201, '62', 'Программ хангамж');
ALTER TABLE Organization ADD COLUMN EstablishedDate TEXT;
ALTER TABLE Organization ADD COLUMN BusinessTypePkId INTEGER;
ALTER TABLE Organization ADD COLUMN Foresight TEXT;
ALTER TABLE Organization ADD COLUMN Catchword TEXT;
ALTER TABLE Organization ADD COLUMN Wealth TEXT;
UPDATE Organization SET EstablishedDate = '2009-05-12T00:00:00', BusinessTypePkId = 1201, Foresight = 'Бүс нутагтаа тэргүүлэгч',
  Catchword = 'Хамтдаа бүтээе', Wealth = 'Хүн бол бидний баялаг' WHERE PkId = 1;

-- Meetings: a document (DocumentType Meeting) with its header, participants (IsModerator: the one who leads and may
-- edit it) and an attached file (FileData kept as base64 text). The documents of the data have no row in the framework's
-- Document table (the Invoice app numbers by it), so the app only shows them: HR's meeting today, which no user leads.
CREATE TABLE Meeting (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT, DocumentDesc TEXT,
  DocumentType TEXT, OrganizationPkId INTEGER, Note TEXT, BeginTime TEXT, EndTime TEXT, MeetingStatus TEXT, MeetingTypePkId INTEGER,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE MeetingLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, EmployeePkId INTEGER, EmployeeId TEXT, EmployeeName TEXT,
  OrganizationPkId INTEGER, OrganizationName TEXT, DepartmentPkId INTEGER, DepartmentName TEXT, PositionPkId INTEGER, PositionName TEXT,
  IsModerator TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE DocumentAttachFile (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentType TEXT, FileName TEXT, FileType TEXT,
  FileSize INTEGER, FileData TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO Meeting VALUES (1201, 1201, date('now', 'localtime') || 'T00:00:00', 'ХР-0001', 'Долоо хоногийн төлөвлөгөө', 'Meeting', 1,
  'Хэлтэс бүр төлөвлөгөөгөө танилцуулна', '10:00', '11:00', 'Waiting', NULL, 'admin', NULL, NULL, NULL);
INSERT INTO MeetingLine VALUES
  (1201, 1201, 1, 'Бат', 'Бат', 1, 'Солмевик ХХК', 11, 'Удирдлага', 1, 'Гүйцэтгэх захирал', 'N', NULL, NULL, NULL, NULL),
  (1202, 1201, 2, 'Сараа', 'Сараа', 1, 'Солмевик ХХК', 12, 'Хүний нөөцийн хэлтэс', 2, 'Хүний нөөцийн менежер', 'N', NULL, NULL, NULL, NULL);
INSERT INTO DocumentAttachFile VALUES (1201, 1201, 'Meeting', 'agenda.txt', '.txt', 53, '0KXRjdC70Y3Qu9GG0Y3RhSDQsNGB0YPRg9C00LDQuzog0YLTqdC706nQstC706nQs9Op06k=',
  NULL, NULL, NULL, NULL);

-- Wishes and petitions: a document (DocumentType Wishlist) with its header (WishListType Wishlist or Petition;
-- DocumentStatus a WishlistStatus constant; only a new one may be changed) and a petition's attached file. The data's
-- (no Document row, as the meetings') are already under review or resolved.
CREATE TABLE Wishlist (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT, DocumentDesc TEXT,
  DocumentType TEXT, OrganizationPkId INTEGER, DepartmentPkId INTEGER, EmployeePkId INTEGER, PositionPkId INTEGER, DocumentStatus TEXT,
  Description TEXT, WishListType TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO Wishlist VALUES
  (1211, 1211, date('now', 'localtime', 'start of month') || 'T00:00:00', NULL, NULL, 'Wishlist', 1, 12, 2, 2, 'Reviewing',
   'Амралтын өрөөнд кофены машин', 'Wishlist', 'user', NULL, NULL, NULL),
  (1212, 1212, date('now', 'localtime', 'start of month') || 'T00:00:00', NULL, NULL, 'Wishlist', 1, 12, 2, 2, 'Resolved',
   'Цалингийн тодорхойлолт олгох', 'Petition', 'user', NULL, NULL, NULL);
INSERT INTO DocumentAttachFile VALUES (1212, 1212, 'Wishlist', 'urgudul.txt', '.txt', 40, '06jRgNCz06nQtNOp0Ls6INGC0L7QtNC+0YDRhdC+0LnQu9C+0LvRgg==',
  NULL, NULL, NULL, NULL);

-- Company policies (FileDesign of DesignType CompanyPolicyDesign; a department's own apply to it and its sub-departments),
-- their files under docs/hr/: a PDF and a Word document.
CREATE TABLE FileDesign (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, FileName TEXT, FileType TEXT, OrganizationPkId INTEGER,
  DepartmentPkId INTEGER, DesignType TEXT, FileSize INTEGER, FileData TEXT, Status TEXT, FileUrl TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO FileDesign (PkId, Id, Name, FileName, FileType, OrganizationPkId, DepartmentPkId, DesignType, FileSize, Status, FileUrl) VALUES
  (1201, 'J01', 'Дотоод журам', 'dotood_juram.pdf', '.pdf', 1, NULL, 'CompanyPolicyDesign', 92, 'Y', 'docs/hr/dotood_juram.pdf'),
  (1202, 'J02', 'Ёс зүйн дүрэм', 'yos_zui.docx', '.docx', 1, 11, 'CompanyPolicyDesign', 994, 'Y', 'docs/hr/yos_zui.docx'),
  (1203, 'J03', 'Мэдээллийн аюулгүй байдлын журам', 'it_security.pdf', '.pdf', 1, 13, 'CompanyPolicyDesign', 111, 'Y', 'docs/hr/it_security.pdf');

-- Official news with their pictures (under pictures/hr/).
CREATE TABLE OfficialNewsHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT, DocumentDesc TEXT,
  DocumentType TEXT, OrganizationPkId INTEGER, Caption TEXT, ShortNotes TEXT, Notes TEXT, Picture TEXT, PictureURL TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE OfficialNewsPictureLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, ViewOrder INTEGER, Picture TEXT, Description TEXT,
  PictureURL TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO OfficialNewsHeader (PkId, DocumentPkId, DocumentDate, DocumentType, OrganizationPkId, Caption, ShortNotes, Notes, PictureURL, CreatedDate) VALUES
  (1201, 1221, date('now', 'localtime', '-10 days') || 'T00:00:00', 'OfficialNews', 1, 'Шинэ оффис', 'Бид шинэ оффист нүүлээ',
   'Даваа гарагаас эхлэн бүх хэлтэс шинэ оффисоос ажиллана.', 'pictures/hr/office1.png', date('now', 'localtime', '-10 days') || 'T09:00:00'),
  (1202, 1222, date('now', 'localtime', '-2 days') || 'T00:00:00', 'OfficialNews', 1, 'Спорт наадам', 'Баасан гарагт спорт наадам болно',
   'Хэлтсүүдийн сагсан бөмбөгийн тэмцээн болно.', NULL, date('now', 'localtime', '-2 days') || 'T09:00:00');
INSERT INTO OfficialNewsPictureLine (PkId, DocumentPkId, ViewOrder, Description, PictureURL) VALUES
  (1201, 1221, 1, 'Хүлээлгийн танхим', 'pictures/hr/office1.png'), (1202, 1221, 2, 'Хурлын өрөө', 'pictures/hr/office2.png');

-- The honour board: rewards of the year's best (BestEmployee), employee of the year and of the month.
CREATE TABLE RewardedEmployee (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, RewardType TEXT, RewardName TEXT, RewardedDate TEXT, ImageUrl TEXT);
INSERT INTO RewardedEmployee VALUES
  (1201, 1, 'BestEmployee', 'Шилдгийн шилдэг', date('now', 'localtime', 'start of year', '-1 day') || 'T00:00:00', NULL),
  (1202, 2, 'EmployeeOfYear', 'Оны шилдэг ажилтан', date('now', 'localtime', 'start of year', '-1 day') || 'T00:00:00', NULL),
  (1203, 1, 'EmployeeOfMonth', 'Сарын шилдэг ажилтан', date('now', 'localtime', 'start of year', '-1 day') || 'T00:00:00', NULL),
  (1204, 2, 'EmployeeOfMonth', 'Сарын шилдэг ажилтан', date('now', 'localtime', 'start of year', '-2 years', '+1 month') || 'T00:00:00', NULL);

-- Training videos by type, for the whole organization or one department (the file is played by the phone's player).
CREATE TABLE VideoType (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT);
INSERT INTO VideoType VALUES (1201, 'INTRO', 'Танилцуулга'), (1202, 'SAFETY', 'Аюулгүй ажиллагаа');
CREATE TABLE VideoFile (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, OrganizationPkId INTEGER, DepartmentPkId INTEGER, VideoTypePkId INTEGER, VideoUrl TEXT);
INSERT INTO VideoFile VALUES (1201, 'V01', 'Компанийн танилцуулга', 1, NULL, 1201, 'videos/hr/intro.mp4'),
  (1202, 'V02', 'Галын аюулгүй байдал', 1, NULL, 1202, 'videos/hr/fire.mp4'),
  (1203, 'V03', 'Программын аюулгүй байдал', 1, 13, 1202, 'videos/hr/secure.mp4');

-- Trainings (a seminar document), their attendees (the cost per attendee, a certificate) and the lines an attendee
-- grades (0-100) while the seminar's grading is Open.
CREATE TABLE Seminar (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentNumber TEXT, DocumentDesc TEXT, BeginDate TEXT, EndDate TEXT,
  BeginTime TEXT, TotalTime DECIMAL, SeminarCompanyName TEXT, Warehouse TEXT, SeminarState TEXT, SeminarGrade TEXT, SeminarFileName TEXT, SeminarFileData TEXT);
INSERT INTO Seminar VALUES
  (1201, 1231, 'СС-01', 'Excel ахисан түвшин', date('now', 'localtime', '-20 days') || 'T00:00:00', date('now', 'localtime', '-18 days') || 'T00:00:00',
   '14:00', 12, 'Мэдлэг академи', 'Их хурлын танхим', 'Дууссан', 'Open', 'excel.txt', '0KHRg9GA0LPQsNC70YLRi9C9INC80LDRgtC10YDQuNCw0Ls='),
  (1202, 1232, 'СС-02', 'Хөдөлмөрийн аюулгүй байдал', date('now', 'localtime', 'start of year') || 'T00:00:00', date('now', 'localtime', 'start of year') || 'T00:00:00',
   '10:00', 4, 'ХАБ төв', 'Хурлын өрөө', 'Дууссан', 'Closed', NULL, NULL);
CREATE TABLE SeminarEmployee (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, EmployeePkId INTEGER, EmployeeAmount DECIMAL,
  IsHaveCertificate TEXT, CertificateName TEXT, CertificateData TEXT);
INSERT INTO SeminarEmployee VALUES (1201, 1231, 2, 350000, 'Y', 'certificate.txt', '0JPRjdGA0YfQuNC70LPRjdGNOiDQkdCw0YI='),
  (1202, 1232, 2, 50000, 'N', NULL, NULL), (1203, 1231, 1, 350000, 'Y', NULL, NULL);
CREATE TABLE SeminarLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, LineTableName TEXT, TypeName TEXT, Name TEXT);
INSERT INTO SeminarLine VALUES (1201, 1231, 'SeminarTeacher', 'Багш', 'Д. Ганзориг'), (1202, 1231, 'SeminarSubject', 'Агуулга', 'Pivot хүснэгт'),
  (1203, 1231, 'SeminarSubject', 'Агуулга', 'Макро');
CREATE TABLE SeminarGradeLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, LinePkId INTEGER, LineTableName TEXT, EmployeePkId INTEGER,
  Grade DECIMAL, Note TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO SeminarGradeLine (PkId, DocumentPkId, LinePkId, LineTableName, EmployeePkId, Grade, Note) VALUES
  (1201, 1231, 1201, 'SeminarTeacher', 2, 90, 'Ойлгомжтой заасан'), (1202, 1231, 1202, 'SeminarSubject', 2, 0, NULL),
  (1203, 1231, 1203, 'SeminarSubject', 2, 0, NULL);

-- Supplies: the items handed to an employee (work clothes and tools, with their usage norm in months) and the older
-- benefits list (SupplyType, EmployeeSupply; the tables are made here unless they are there already).
CREATE TABLE EmployeeSupplyItem (PkId INTEGER PRIMARY KEY, OrganizationPkId INTEGER, EmployeePkId INTEGER, SupplyItemId TEXT, ItemId TEXT,
  ItemName TEXT, MeasureName TEXT, WarehouseName TEXT, BeginUsedDate TEXT, UsageNorm INTEGER, EndQty DECIMAL);
INSERT INTO EmployeeSupplyItem VALUES
  (1201, 1, 2, 'ХН-01', 'IT-0091', 'Ажлын куртка', 'ш', 'Төв агуулах', date('now', 'localtime', '-3 months') || 'T00:00:00', 24, 1),
  (1202, 1, 2, 'ХН-02', 'IT-0120', 'Чихэвч', 'ш', 'Төв агуулах', date('now', 'localtime', '-1 month') || 'T00:00:00', 12, 2),
  (1203, 1, 1, 'ХН-03', 'IT-0091', 'Ажлын куртка', 'ш', 'Төв агуулах', date('now', 'localtime', '-3 months') || 'T00:00:00', 24, 1);
CREATE TABLE IF NOT EXISTS SupplyType (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Status TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE IF NOT EXISTS EmployeeSupply (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, SupplyTypePkId INTEGER, SupplyTypeName TEXT,
  Description TEXT, SupplyDate TEXT, SupplyType TEXT, Amount DECIMAL, Status TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO SupplyType (PkId, Id, Name, Status) VALUES (1201, 'FUEL', 'Шатахууны хөнгөлөлт', 'Y'), (1202, 'SPORT', 'Фитнессийн эрх', 'Y');
INSERT INTO EmployeeSupply (PkId, EmployeePkId, SupplyTypePkId, SupplyTypeName, Description, SupplyDate, SupplyType, Amount, Status) VALUES
  (1201, 2, 1201, 'Шатахууны хөнгөлөлт', 'Сарын шатахуун', date('now', 'localtime', 'start of month') || 'T00:00:00', 'Бэлэн бус', 150000, 'Y'),
  (1202, 2, 1202, 'Фитнессийн эрх', 'Улирлын эрх', date('now', 'localtime', 'start of month', '+1 day') || 'T00:00:00', 'Эрх', 90000, 'Y'),
  (1203, 2, 1201, 'Шатахууны хөнгөлөлт', 'Өмнөх оны шатахуун', date('now', 'localtime', '-13 months') || 'T00:00:00', 'Бэлэн бус', 120000, 'Y');

-- The canteen: the organization's dishes (the days of the week each is cooked, Y/N) and the employees' orders.
CREATE TABLE FoodMenu (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, OrganizationPkId INTEGER, Monday TEXT, Tuesday TEXT, Wednesday TEXT,
  Thursday TEXT, Friday TEXT, Saturday TEXT, Sunday TEXT, ImageUrl TEXT);
INSERT INTO FoodMenu VALUES
  (1201, 'F01', 'Цуйван', 1, 'Y', 'Y', 'Y', 'Y', 'Y', 'Y', 'Y', NULL),
  (1202, 'F02', 'Ногоотой шөл', 1, 'Y', 'Y', 'Y', 'Y', 'Y', 'Y', 'Y', NULL),
  (1203, 'F03', 'Хуушуур', 1, 'N', 'N', 'N', 'N', 'N', 'Y', 'Y', NULL);
CREATE TABLE FoodOrder (PkId INTEGER PRIMARY KEY, OrderDate TEXT, OrganizationPkId INTEGER, DepartmentPkId INTEGER, PositionPkId INTEGER,
  EmployeePkId INTEGER, FoodPkId INTEGER, FoodName TEXT, FoodQty INTEGER, DeliveryDate TEXT, DeliveryQty INTEGER,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO FoodOrder (PkId, OrderDate, OrganizationPkId, DepartmentPkId, PositionPkId, EmployeePkId, FoodPkId, FoodName, FoodQty, DeliveryQty) VALUES
  (1201, date('now', 'localtime') || 'T12:00:00', 1, 11, 1, 1, 1201, 'Цуйван', 1, 0),
  (1202, date('now', 'localtime', '-1 day') || 'T12:00:00', 1, 12, 2, 2, 1202, 'Ногоотой шөл', 2, 2);
