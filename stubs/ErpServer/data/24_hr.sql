-- The HR Employee app's tables (named like the 003 entities, columns like the properties the app reads or writes) and a
-- small company: Солмевик ХХК with three departments, its director Бат (the framework's admin, employee 1) and the
-- employee Сараа (the framework's user, employee 2). A user's PkId is his employee's PkId (the app sends
-- CurrentUser.PkId as employeePkId). The organizations and employees are the Invoice app's (21_invoice.sql) with the
-- HR app's columns added; their rows keep what the Invoice app reads. Dates are relative to today, so the request
-- lists' default month shows them.

-- The app's settings and constants, read at login (rows of its SystemName).
INSERT INTO Configuration (Id, Name, Value, DefaultValue, SystemName, Status) VALUES
  ('UseDocumentNumbering', 'Баримтын дугаарлалт ашиглах эсэх', 'N', 'N', 'HREmployeeMobile', 'Y');
INSERT INTO Constant (Id, Name, SystemName, Type, Value) VALUES
  ('Paid', 'Цалинтай', 'HREmployeeMobile', 'EmployeeLeaveSalaryStatus', 'Paid'),
  ('UnPaid', 'Цалингүй', 'HREmployeeMobile', 'EmployeeLeaveSalaryStatus', 'UnPaid'),
  ('Reason1', 'Албан ажлаар', 'HREmployeeMobile', 'Reason', '1'),
  ('Reason2', 'Сургалтад', 'HREmployeeMobile', 'Reason', '2'),
  ('Reason10', 'Цаг бүртгүүлээгүй', 'HREmployeeMobile', 'Reason', '10'),
  ('O+', 'I (O) Rh+', 'HREmployeeMobile', 'BloodType', 'O+'),
  ('A+', 'II (A) Rh+', 'HREmployeeMobile', 'BloodType', 'A+'),
  ('B+', 'III (B) Rh+', 'HREmployeeMobile', 'BloodType', 'B+'),
  ('Single', 'Гэрлээгүй', 'HREmployeeMobile', 'RelationshipType', 'Single'),
  ('Married', 'Гэрлэсэн', 'HREmployeeMobile', 'RelationshipType', 'Married'),
  ('MobileNumber', 'Гар утас', 'HREmployeeMobile', 'CommunicationType', 'MobileNumber'),
  ('HomeNumber', 'Гэрийн утас', 'HREmployeeMobile', 'CommunicationType', 'HomeNumber'),
  ('Email', 'И-мэйл', 'HREmployeeMobile', 'CommunicationType', 'Email');

-- Code edits: the employee filter opens the app's employee list; the birth place and nationality lookups only show
-- their row (the app has no list screen of them).
INSERT INTO CodeEditConfig (Id, Name, EntryAssemblyName, EntryClassName, ListAssemblyName, ListClassName, ListModelName, ModelName, SystemName) VALUES
  ('MobileEmployee', 'Ажилтан', NULL, NULL, 'SolmeVik.HREmployeeMobile', 'SolmeVik.HREmployeeMobile.EmployeeListActivity', 'EmployeeView', 'Employee', 'HREmployeeMobile'),
  ('MobileCountry', 'Улс', NULL, NULL, NULL, NULL, 'Country', 'Country', 'HREmployeeMobile'),
  ('MobileAimag', 'Аймаг, хот', NULL, NULL, NULL, NULL, 'Aimag', 'Aimag', 'HREmployeeMobile'),
  ('MobileSoum', 'Сум, дүүрэг', NULL, NULL, NULL, NULL, 'Soum', 'Soum', 'HREmployeeMobile'),
  ('MobileNationality', 'Үндэс угсаа', NULL, NULL, NULL, NULL, 'Nationality', 'Nationality', 'HREmployeeMobile');

-- The app's menus, kept as 01_framework.sql describes (its own PkIds from 1001): three sub menus on Home's tiles,
-- each listing its screens (part of the app's screens; the others come with their own menus from 1100 on). Not shown,
-- only read for their permissions: HREmployeeMobileEmployee (ChangePicture: the profile photo may be changed).
WITH m (PkId, Id, Name, Type, Parent) AS (VALUES
  (1001, 'MyInfo', 'Миний мэдээлэл', 'SubMenu', 180),
  (1002, 'Requests', 'Хүсэлт', 'SubMenu', 180),
  (1003, 'Approvals', 'Хүсэлт шийдвэрлэх', 'SubMenu', 180),
  (1011, 'EmployeeGeneral', 'Хувийн мэдээлэл', 'EmployeeGeneralActivity', 1001),
  (1012, 'EmployeeJob', 'Ерөнхий мэдээлэл', 'EmployeeJobActivity', 1001),
  (1013, 'EmployeeCommunication', 'Холбоо барих', 'EmployeeCommunicationListActivity', 1001),
  (1014, 'QrCode', 'QR код', 'QrCodeActivity', 1001),
  (1015, 'DecisionContract', 'Тушаал, гэрээ', 'DecisionContractActivity', 1001),
  (1016, 'EmployeePunishment', 'Сахилгын шийтгэл', 'EmployeePunishmentListActivity', 1001),
  (1017, 'EmployeeReward', 'Шагнал', 'EmployeeRewardListActivity', 1001),
  (1018, 'Coin', 'Миний койн', 'CoinActivity', 1001),
  (1019, 'CareerDevelopment', 'Карьер хөгжил', 'CereerDevelopmentActivity', 1001),
  (1020, 'PositionDefinition', 'Ажлын байрны тодорхойлолт', 'PositionDefinitionActivity', 1001),
  (1021, 'EmployeeAsset', 'Эд хөрөнгө', 'EmployeeAssetActivity', 1001),
  (1022, 'StatisticEvaluation', 'Миний статистик', 'StatisticEvaluationListActivity', 1001),
  (1031, 'LeaveRequest', 'Чөлөөний хүсэлт', 'LeaveRequestActivity', 1002),
  (1032, 'OtherLeaveRequest', 'Бусад цагийн хүсэлт', 'OtherLeaveRequestActivity', 1002),
  (1033, 'OtherRequest', 'Бусад хүсэлт', 'OtherRequestActivity', 1002),
  (1034, 'VacationRequest', 'Ээлжийн амралт', 'VacationRequestActivity', 1002),
  (1041, 'ApproveLeave', 'Чөлөөний хүсэлт', 'ApproveLeaveActivity', 1003),
  (1042, 'ApproveOtherLeave', 'Бусад цагийн хүсэлт', 'ApproveOtherLeaveActivity', 1003),
  (1043, 'ApproveOtherRequest', 'Бусад хүсэлт', 'ApproveOtherRequestActivity', 1003),
  (1044, 'ApproveVacation', 'Ээлжийн амралт', 'ApproveVacationActivity', 1003),
  (1099, 'HREmployeeMobileEmployee', 'Ажилтан', NULL, NULL))
INSERT INTO Menu (PkId, Id, Name, ImageSource, LinkSource, MenuType, ParentPkId, ShowInNavbar, SortedOrder, SystemName, ViewOrder, HasSeperator, Status, MenuId)
SELECT PkId, Id, Name, 'ic_list', CASE WHEN Type LIKE '%Activity' THEN 'SolmeVik.HREmployeeMobile;SolmeVik.HREmployeeMobile.Activities.' || Type END,
       CASE WHEN Type = 'SubMenu' THEN 'SubMenu' ELSE 'Form' END, Parent, 'N', CAST(PkId AS TEXT), 'HREmployeeMobile', PkId - 1000, 'N', 'Y', PkId
FROM m;

-- Their permissions: the sub menus are tiles (ViewTile) and each screen View; employees (2 Users) have their own
-- records and requests, directors (1 Administrators) also the approvals; both may edit their personal data and photo.
WITH g (PkId) AS (VALUES (1), (2))
INSERT INTO MenuPermission (UserGroupPkId, MenuPkId, Permission, PermissionName, Status)
SELECT g.PkId, m.PkId, CASE WHEN m.MenuType = 'SubMenu' THEN 'ViewTile' ELSE 'View' END, 'View', 'Y'
FROM Menu m CROSS JOIN g
WHERE m.SystemName = 'HREmployeeMobile' AND m.PkId BETWEEN 1001 AND 1098 AND (g.PkId = 1 OR m.PkId NOT IN (1003, 1041, 1042, 1043, 1044))
UNION ALL SELECT g.PkId, 1011, 'Edit', 'Edit', 'Y' FROM g
UNION ALL SELECT g.PkId, 1099, 'ChangePicture', 'Зураг солих', 'Y' FROM g;

-- The organization: its director, address, goals and lunch time (the work-hour count leaves it out).
ALTER TABLE Organization ADD COLUMN ShortName TEXT;
ALTER TABLE Organization ADD COLUMN DirectorName TEXT;
ALTER TABLE Organization ADD COLUMN Addess TEXT;
ALTER TABLE Organization ADD COLUMN PhoneNumber TEXT;
ALTER TABLE Organization ADD COLUMN Mission TEXT;
ALTER TABLE Organization ADD COLUMN Goal TEXT;
ALTER TABLE Organization ADD COLUMN LunchBeginTime TEXT;
ALTER TABLE Organization ADD COLUMN LunchEndTime TEXT;
UPDATE Organization SET ShortName = 'Солмевик', DirectorName = 'Дорж Бат', Addess = 'Улаанбаатар, Сүхбаатар дүүрэг', PhoneNumber = '77001122',
  Mission = 'Үйлчлүүлэгчдээ чанартай программ хүргэх', Goal = 'Тэргүүлэгч байх', LunchBeginTime = '12:30', LunchEndTime = '13:30' WHERE PkId = 1;

-- Departments form a tree by SortedOrder (4 characters a level), as the app walks up it to find a request's directors:
-- the organization's three, added to the Retail app's store departments (22_retail.sql) with the columns of a tree.
ALTER TABLE Department ADD COLUMN ParentPkId INTEGER;
ALTER TABLE Department ADD COLUMN SortedOrder TEXT;
ALTER TABLE Department ADD COLUMN OrganizationPkId INTEGER;
ALTER TABLE Department ADD COLUMN Status TEXT;
INSERT INTO Department (PkId, Id, Name, ParentPkId, SortedOrder, OrganizationPkId, Status) VALUES
  (11, 'ADM', 'Удирдлага', NULL, '0001', 1, 'Y'), (12, 'HR', 'Хүний нөөцийн хэлтэс', 11, '00010001', 1, 'Y'),
  (13, 'IT', 'Мэдээллийн технологийн хэлтэс', 11, '00010002', 1, 'Y');

CREATE TABLE Position (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, DegreeName TEXT);
INSERT INTO Position VALUES (1, 'P01', 'Гүйцэтгэх захирал', 'Удирдах'), (2, 'P02', 'Хүний нөөцийн менежер', 'Ахлах'), (3, 'P03', 'Программист', 'Дунд');

-- Employees: their parent's name, department, position, state, hire date, vacation days a year and work contacts
-- (Дорж of the other organization has none of Солмевик's).
ALTER TABLE Employee ADD COLUMN ParentName TEXT;
ALTER TABLE Employee ADD COLUMN DepartmentPkId INTEGER;
ALTER TABLE Employee ADD COLUMN PositionPkId INTEGER;
ALTER TABLE Employee ADD COLUMN EmployeeType TEXT;
ALTER TABLE Employee ADD COLUMN EmployeeState TEXT;
ALTER TABLE Employee ADD COLUMN HireDate TEXT;
ALTER TABLE Employee ADD COLUMN VacationDay INTEGER;
ALTER TABLE Employee ADD COLUMN WorkPhone TEXT;
ALTER TABLE Employee ADD COLUMN WorkEmail TEXT;
UPDATE Employee SET ParentName = 'Дорж', DepartmentPkId = 11, PositionPkId = 1, EmployeeType = 'Main', EmployeeState = 'Working',
  HireDate = '2010-03-01T00:00:00', VacationDay = 22, WorkPhone = '77001123', WorkEmail = 'bat@solmevik.mn' WHERE PkId = 1;
UPDATE Employee SET ParentName = 'Ганболд', DepartmentPkId = 12, PositionPkId = 2, EmployeeType = 'Main', EmployeeState = 'Working',
  HireDate = '2018-09-03T00:00:00', VacationDay = 18, WorkPhone = '77001124', WorkEmail = 'saraa@solmevik.mn' WHERE PkId = 2;

-- An employee with his organization's, department's and position's names (the employee list and filter read it).
CREATE VIEW EmployeeView AS
SELECT e.PkId, e.Id, e.Name, e.ParentName, e.RegistryNumber, e.OrganizationPkId, e.DepartmentPkId, e.PositionPkId, e.EmployeeType,
       e.EmployeeState, e.HireDate, e.VacationDay, o.Name AS OrganizationName, d.Id AS DepartmentId, d.Name AS DepartmentName,
       p.Id AS PositionId, p.Name AS PositionName
FROM Employee e LEFT JOIN Organization o ON o.PkId = e.OrganizationPkId LEFT JOIN Department d ON d.PkId = e.DepartmentPkId
LEFT JOIN Position p ON p.PkId = e.PositionPkId;

-- Who decides a department's requests: RequestDirector decides all kinds, RequestLeave, RequestOther, RequestVacation
-- one kind. The director Бат decides the three departments.
CREATE TABLE DepartmentLine (PkId INTEGER PRIMARY KEY, DepartmentPkId INTEGER, RequestType TEXT, EmployeePkId INTEGER, EmployeeId TEXT, EmployeeName TEXT);
INSERT INTO DepartmentLine VALUES (1, 11, 'RequestDirector', 1, 'Бат', 'Дорж Бат'), (2, 12, 'RequestDirector', 1, 'Бат', 'Дорж Бат'),
  (3, 13, 'RequestDirector', 1, 'Бат', 'Дорж Бат');

-- Personal data (one row per employee, PkId = the employee's) and its lookups.
CREATE TABLE SocialOrigin (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT);
INSERT INTO SocialOrigin VALUES (1, '01', 'Ажилчин'), (2, '02', 'Малчин'), (3, '03', 'Сэхээтэн');
CREATE TABLE FamilyName (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT);
INSERT INTO FamilyName VALUES (1, '001', 'Боржигон'), (2, '002', 'Хиад'), (3, '003', 'Тайчууд'), (4, '004', 'Бэсүд');
CREATE TABLE Country (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, Status TEXT);
INSERT INTO Country VALUES (1, 'MN', 'Монгол', 'Y');
CREATE TABLE Aimag (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, CountryPkId INTEGER);
INSERT INTO Aimag VALUES (1, '01', 'Улаанбаатар', 1), (2, '21', 'Дархан-Уул', 1);
CREATE TABLE Soum (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, AimagPkId INTEGER);
INSERT INTO Soum VALUES (1, '0101', 'Сүхбаатар', 1), (2, '0102', 'Чингэлтэй', 1);
CREATE TABLE Nationality (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT);
INSERT INTO Nationality VALUES (1, '01', 'Халх'), (2, '02', 'Дөрвөд');
CREATE TABLE EmployeeDetail (PkId INTEGER PRIMARY KEY, BirthDate TEXT, Gender TEXT, NDDNumber TEXT, EMDNumber TEXT,
  ForeignPassportNumber TEXT, DriverLicenseNumber TEXT, BloodType TEXT, IsImpairment TEXT, RelationshipType TEXT,
  BirthCountryPkId INTEGER, BirthAimagPkId INTEGER, BirthSoumPkId INTEGER, BirthPlace TEXT, FamilyNamePkId INTEGER,
  NationalityPkId INTEGER, SocialOriginPkId INTEGER, HireDate TEXT, NDSHPaidYear INTEGER, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO EmployeeDetail VALUES
  (1, '1980-01-01T00:00:00', 'M', 'НД800101', 'ЭМ800101', NULL, 'DL1001', 'A+', 'N', 'Married', 1, 1, 1, 'Улаанбаатар', 1, 1, 3, '2010-03-01T00:00:00', 18, NULL, NULL),
  (2, '1995-03-03T00:00:00', 'F', 'НД950303', 'ЭМ950303', NULL, NULL, 'O+', 'N', 'Single', 1, 1, 2, 'Улаанбаатар', 2, 1, 1, '2018-09-03T00:00:00', 6, NULL, NULL);

-- The profile photo (kept as base64 text), written by the profile screen.
CREATE TABLE EmployeePicture (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, Picture TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);

-- Contact channels (PhoneNumber holds a number or an address; the type is a CommunicationType constant).
CREATE TABLE EmployeeCommunication (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, CommunicationType TEXT, CommunicationModel TEXT,
  PhoneNumber TEXT, Note TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO EmployeeCommunication (PkId, EmployeePkId, CommunicationType, PhoneNumber) VALUES
  (1, 2, 'MobileNumber', '99112233'), (2, 2, 'Email', 'saraa.g@gmail.com'), (3, 1, 'MobileNumber', '99001122');

-- HR records: decisions (M about the employee, O ones he takes part in) and contracts, their files under docs/hr/. A
-- file is asked for by the document's PkId alone, so no contract has a decision's PkId.
CREATE TABLE Decision (PkId INTEGER PRIMARY KEY, DocumentNumber TEXT, DocumentDate TEXT, DocumentDesc TEXT, DecisionTypeName TEXT,
  BeginDate TEXT, EndDate TEXT, FileName TEXT, FileUrl TEXT);
INSERT INTO Decision VALUES
  (1, 'Б/12', '2018-09-01T00:00:00', 'Ажилд томилох тухай', 'Ажилд авах', '2018-09-03T00:00:00', NULL, 'b12.txt', 'docs/hr/b12.txt'),
  (2, 'Б/45', date('now', 'localtime', '-2 months') || 'T00:00:00', 'Шагнах тухай', 'Шагнал', NULL, NULL, NULL, NULL),
  (3, 'А/07', date('now', 'localtime', '-1 month') || 'T00:00:00', 'Ажлын хэсэг байгуулах тухай', 'Ажлын хэсэг', date('now', 'localtime', '-1 month') || 'T00:00:00',
   date('now', 'localtime', '+1 month') || 'T00:00:00', 'a07.txt', 'docs/hr/a07.txt');
CREATE TABLE DecisionEmployee (PkId INTEGER PRIMARY KEY, DecisionPkId INTEGER, EmployeePkId INTEGER, Type TEXT);
INSERT INTO DecisionEmployee VALUES (1, 1, 2, 'M'), (2, 2, 2, 'M'), (3, 3, 2, 'O'), (4, 3, 1, 'M');
CREATE TABLE Contract (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, DocumentNumber TEXT, DocumentDate TEXT, DocumentDesc TEXT,
  ContractTypeName TEXT, ContractState TEXT, BeginDate TEXT, EndDate TEXT, FileName TEXT, FileUrl TEXT);
INSERT INTO Contract VALUES (101, 2, 'ХГ-2018/31', '2018-09-03T00:00:00', 'Хөдөлмөрийн гэрээ', 'Хугацаагүй', 'Active', '2018-09-03T00:00:00', NULL, 'hg31.txt', 'docs/hr/hg31.txt'),
  (102, 1, 'ХГ-2010/02', '2010-03-01T00:00:00', 'Хөдөлмөрийн гэрээ', 'Хугацаагүй', 'Active', '2010-03-01T00:00:00', NULL, NULL, NULL);

-- Punishments (FileData kept as base64 text) and rewards.
CREATE TABLE EmployeePunishment (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, PunishmentTypeName TEXT, PunishedDate TEXT, Punishment TEXT,
  TakenAction TEXT, FileName TEXT, FileType TEXT, FileUrl TEXT);
INSERT INTO EmployeePunishment VALUES (1, 2, 'Сануулах', '2023-04-10T00:00:00', 'Ажлын цагийг зөрчсөн', 'Сануулга өгөв', 'san1.txt', '.txt', 'docs/hr/san1.txt');
CREATE TABLE EmployeeReward (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, RewardTypeName TEXT, RewardName TEXT, RewardedDate TEXT, RewardedWork TEXT, Amount DECIMAL);
INSERT INTO EmployeeReward VALUES (1, 2, 'Байгууллагын', 'Шилдэг ажилтан', '2023-12-25T00:00:00', 'Хүний нөөцийн систем нэвтрүүлсэн', 500000),
  (2, 2, 'Мөнгөн', 'Жилийн урамшуулал', '2024-12-25T00:00:00', 'Төлөвлөгөө биелүүлсэн', 300000);

CREATE TABLE EmployeeCoin (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, Amount DECIMAL);
INSERT INTO EmployeeCoin VALUES (1, 2, 125.5), (2, 1, 40);

-- The career ladder of a position line (Id / ParentId join the steps; IsFilled marks those the employee has reached).
CREATE TABLE CareerDevelopment (PkId INTEGER PRIMARY KEY, PositionPkId INTEGER, StepId TEXT, ParentStepId TEXT, PositionName TEXT, PositionDegreeName TEXT,
  Requirements TEXT, WorkExperience INTEGER, Salary TEXT, Bonus TEXT);
INSERT INTO CareerDevelopment VALUES
  (1, 2, '1', NULL, 'Хүний нөөцийн ажилтан', 'Дунд', 'Бакалавр', 0, '1500000', '-'),
  (2, 2, '2', '1', 'Хүний нөөцийн менежер', 'Ахлах', '3 жилийн туршлага', 3, '2500000', '10%'),
  (3, 2, '3', '2', 'Хүний нөөцийн захирал', 'Удирдах', '7 жилийн туршлага', 7, '4000000', '20%');

-- Position descriptions: a Word file per position, kept as base64 text.
CREATE TABLE PositionDefinition (PkId INTEGER PRIMARY KEY, PositionPkId INTEGER, FileName TEXT, FileData TEXT);
INSERT INTO PositionDefinition VALUES (1, 2, 'hr_manager.docx',
  'UEsDBBQAAAAIADKqil3MVIwQ4AAAAJwBAAATAAAAW0NvbnRlbnRfVHlwZXNdLnhtbH2Qy07DMBBFf8XyFsUTukAIJekCyhJYlA+w7Eli4Zc8bil/z6QtXaDC0r6PM7rd+hC82GMhl2Ivb1UrBUaTrItTL9+3z829XA/d9isjCbZG6uVca34AIDNj0KRSxsjKmErQlZ9lgqzNh54QVm17BybFirE2demQQ/eEo975KjYH/j5hC3qS4vFkXFi91Dl7Z3RlHfbR/qI0Z4Li5NFDs8t0wwYJVwmL8jfgnHvlHYqzKN50qS86sAs+U7Fgk9kFTqr/a67cmcbRGbzkl7ZckkEiHjh4dVGCdvHnfjjOPXwDUEsDBBQAAAAIADKqil02V97cogAAABgBAAALAAAAX3JlbHMvLnJlbHONzzsOwjAMBuCrRN6pCwNCqGkXhNQVlQNEiZtGNA8l4XV7MjBQxMBo+/dnuekedmY3isl4x2Fd1cDISa+M0xzOw3G1g65tTjSLXBJpMiGxsuIShynnsEdMciIrUuUDuTIZfbQilzJqDEJehCbc1PUW46cBS5P1ikPs1RrY8Az0j+3H0Ug6eHm15PKPE1+JIouoKXO4+6hQvdtVYQHbBhcvti9QSwMEFAAAAAgAMqqKXXrgnw5GAQAAEAIAABEAAAB3b3JkL2RvY3VtZW50LnhtbIVRS07DMBC9ipU11IUFQlE/O04AByhJaCs1duQEAru0VSqkijUnQCirBkyhqKRnmGkvxEwFQuIjFn72eGbee6NptC/DgbgITNzXquns1eqOCJSn/b7qNp2T46PdQ6fdaqSur73zMFCJoHoVu2nT6SVJ5EoZe70g7MQ1HQWKcmfahJ2EQtOVqTZ+ZLQXxDHRhQO5X68fyLDTVw5Tnmr/iu+IwTAkLbhbz6CCBbwKqDbFpsAJB1AJeIM5ZebwDHPMGpKrGc0Wox9Et7DCjHqXYGHlCniAkngsjnFMf0uKLE6JF/PfFa3A0aaAJZ1HRsx3BA5hRbWWUeA1cTB7idkHa4l57X9n98RvxXq2nlHjDVgyV9JUZBVHUOGULJHoE4uDZUdQkfRkq7bYvoekl7Eyt9AUVsALjZtTmp19m/UPV/JzA/Jru613UEsBAhQDFAAAAAgAMqqKXcxUjBDgAAAAnAEAABMAAAAAAAAAAAAAAIABAAAAAFtDb250ZW50X1R5cGVzXS54bWxQSwECFAMUAAAACAAyqopdNlfe3KIAAAAYAQAACwAAAAAAAAAAAAAAgAERAQAAX3JlbHMvLnJlbHNQSwECFAMUAAAACAAyqopdeuCfDkYBAAAQAgAAEQAAAAAAAAAAAAAAgAHcAQAAd29yZC9kb2N1bWVudC54bWxQSwUGAAAAAAMAAwC5AAAAUQMAAAAA');

-- Fixed assets held by employees, their pictures under pictures/hr/.
CREATE TABLE EmployeeAsset (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, AssetTypeId TEXT, AssetTypeName TEXT, AssetId TEXT, MeasureId TEXT,
  AssetLocationId TEXT, AssetLocationName TEXT, ServeDate TEXT, UsageYear INTEGER, UsageNorm INTEGER, EndQty DECIMAL, PictureUrl TEXT);
INSERT INTO EmployeeAsset VALUES (1, 2, 'NB', 'Зөөврийн компьютер', 'NB-0031', 'ш', 'WH01', 'Төв агуулах', '2022-01-10T00:00:00', 3, 4, 1, 'pictures/hr/nb.png'),
  (2, 2, 'PH', 'Гар утас', 'PH-0102', 'ш', 'WH01', 'Төв агуулах', '2023-05-02T00:00:00', 2, 2, 1, NULL),
  (3, 2, 'CH', 'Сандал', 'CH-0440', 'ш', 'WH01', 'Төв агуулах', '2019-01-10T00:00:00', 5, 5, 0, NULL);

-- Statistic evaluations of employees by document.
CREATE TABLE StatisticEvaluation (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, DocumentNumber TEXT, DocumentDesc TEXT, DocumentDate TEXT,
  StatisticPropertyName TEXT, EvaluationValue DECIMAL);
INSERT INTO StatisticEvaluation VALUES (1, 2, 'СҮ-01', 'Улирлын үнэлгээ', date('now', 'localtime', '-1 month') || 'T00:00:00', 'Ирц', 95),
  (2, 2, 'СҮ-01', 'Улирлын үнэлгээ', date('now', 'localtime', '-1 month') || 'T00:00:00', 'Гүйцэтгэл', 88);

-- The work time table: a row per employee and day of the current and next month, weekdays 09:00-18:00 with lunch 12:30-13:30.
CREATE TABLE EmployeeTimeTable (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, Date TEXT, IsWorkDay TEXT, IsHoliday TEXT,
  BeginTime TEXT, EndTime TEXT, BeginLunchTime TEXT, EndLunchTime TEXT);
WITH RECURSIVE Day (d) AS (SELECT date('now', 'localtime', 'start of month') UNION ALL SELECT date(d, '+1 day') FROM Day WHERE d < date('now', 'localtime', 'start of month', '+2 months', '-1 day'))
INSERT INTO EmployeeTimeTable (EmployeePkId, Date, IsWorkDay, IsHoliday, BeginTime, EndTime, BeginLunchTime, EndLunchTime)
SELECT e.PkId, d, CASE WHEN strftime('%w', d) IN ('0', '6') THEN 'N' ELSE 'Y' END, 'N', '09:00', '18:00', '12:30', '13:30'
FROM Day CROSS JOIN Employee e;

-- Leave requests (EmployeeLeave), other-time requests (EmployeeRequest), other requests (EmployeeOtherRequest).
-- A request waits for its director (DirectorEmployeeStatus) and then HR (HREmployeeStatus): Pending, Approved, Cancelled.
CREATE TABLE EmployeeLeave (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, BeginDate TEXT, EndDate TEXT, BeginTime TEXT, EndTime TEXT, TotalTime TEXT,
  Description TEXT, LeaveSalaryStatus TEXT, DirectorEmployeePkId INTEGER, DirectorEmployeeStatus TEXT, HREmployeeStatus TEXT,
  DirectorEmployeeComment TEXT, IsPosted TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO EmployeeLeave (PkId, EmployeePkId, BeginDate, EndDate, BeginTime, EndTime, TotalTime, Description, LeaveSalaryStatus,
  DirectorEmployeePkId, DirectorEmployeeStatus, HREmployeeStatus, DirectorEmployeeComment, IsPosted) VALUES
  (1, 2, date('now', 'localtime', 'start of month') || 'T00:00:00', date('now', 'localtime', 'start of month') || 'T00:00:00', '09:00', '13:00', '3:30',
   'Эмнэлэгт үзүүлэх', 'Paid', 1, 'Approved', 'Approved', 'Зөвшөөрөв', 'N'),
  (2, 2, date('now', 'localtime', '+3 days') || 'T00:00:00', date('now', 'localtime', '+3 days') || 'T00:00:00', '14:00', '18:00', '4:00',
   'Хүүхдийн цэцэрлэгийн хурал', 'UnPaid', 1, 'Pending', 'Pending', NULL, 'N');
CREATE TABLE EmployeeRequest (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, BeginDate TEXT, EndDate TEXT, LogDate TEXT, BeginTime TEXT, EndTime TEXT,
  TotalTime TEXT, Description TEXT, ReasonPkId INTEGER, DirectorEmployeePkId INTEGER, DirectorEmployeeStatus TEXT, HREmployeeStatus TEXT,
  DirectorEmployeeComment TEXT, IsPosted TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO EmployeeRequest (PkId, EmployeePkId, BeginDate, EndDate, BeginTime, EndTime, TotalTime, Description, ReasonPkId,
  DirectorEmployeePkId, DirectorEmployeeStatus, HREmployeeStatus, IsPosted) VALUES
  (1, 2, date('now', 'localtime', '+1 day') || 'T00:00:00', date('now', 'localtime', '+1 day') || 'T00:00:00', '10:00', '12:00', '2:00',
   'Татварын албанд', 1, 1, 'Pending', 'Pending', 'N');
CREATE TABLE EmployeeOtherRequest (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, Date TEXT, DirectorEmployeePkId INTEGER, DirectorEmployeeStatus TEXT,
  Description TEXT, DirectorEmployeeComment TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO EmployeeOtherRequest (PkId, EmployeePkId, Date, DirectorEmployeePkId, DirectorEmployeeStatus, Description) VALUES
  (1, 2, date('now', 'localtime') || 'T00:00:00', 1, 'Pending', 'Ажлын тодорхойлолт авах');

-- Vacations: a document (Document row, DocumentType Vacation) with its header EmployeeVacation and its parts EmployeeVacationLine.
CREATE TABLE EmployeeVacation (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT, DocumentDesc TEXT, DocumentType TEXT,
  EmployeePkId INTEGER, OrganizationPkId INTEGER, DepartmentPkId INTEGER, PossibleVacationDay INTEGER, VacationDay INTEGER, SplitVacationCount INTEGER,
  DirectorEmployeePkId INTEGER, DirectorEmployeeStatus TEXT, HREmployeeStatus TEXT, DirectorEmployeeComment TEXT, IsPosted TEXT,
  CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE EmployeeVacationLine (PkId INTEGER PRIMARY KEY, EmployeeVacationPkId INTEGER, DocumentPkId INTEGER, BeginDate TEXT, EndDate TEXT,
  VacationDay INTEGER, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
