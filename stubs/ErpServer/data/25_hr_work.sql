-- The HR Employee app's work data (after 24_hr.sql, whose company, employees, departments and time table it uses): time
-- registration and balance, salary and e-payroll, the dashboards' monthly figures, KPI and 360° evaluation, tasks, work
-- plans and daily reports. The employee is Сараа (user, 2), her director Бат (admin, 1). Dates are relative to today: a
-- month's figures fall on its first days, a year's on January, so that today's default filters show them.

-- The app's settings (rows of its SystemName): generated QR codes are used once; KPI is evaluated by month; work plans are
-- shown by month until the user picks another plan type.
INSERT INTO Configuration (Id, Name, Value, DefaultValue, SystemName, Status) VALUES
  ('UseConstantQR', 'Цаг бүртгэлд тогтмол QR ашиглах эсэх', 'N', 'N', 'HREmployeeMobile', 'Y'),
  ('KPIEvaluationType', 'KPI үнэлгээний давтамж (M сар, Q улирал)', 'M', 'M', 'HREmployeeMobile', 'Y'),
  ('DefaultWorkPlanType', 'Төлөвлөгөөний үндсэн төрөл', 'Month', 'Month', 'HREmployeeMobile', 'Y');
INSERT INTO Constant (Id, Name, SystemName, Type, Value) VALUES
  ('Pending', 'Хүлээгдэж байгаа', 'HREmployeeMobile', 'DirectorTaskStatus', 'Pending'),
  ('Preparing', 'Хийж байгаа', 'HREmployeeMobile', 'DirectorTaskStatus', 'Preparing'),
  ('Completed', 'Хийж дууссан', 'HREmployeeMobile', 'DirectorTaskStatus', 'Completed'),
  ('Cancelled', 'Цуцлагдсан', 'HREmployeeMobile', 'DirectorTaskStatus', 'Cancelled'),
  ('Normal', 'Хэвийн', 'HREmployeeMobile', 'DirectorTaskType', '1'),
  ('Urgent', 'Яаралтай', 'HREmployeeMobile', 'DirectorTaskType', '2'),
  ('VeryUrgent', 'Маш яаралтай', 'HREmployeeMobile', 'DirectorTaskType', '3'),
  ('N', 'Шинэ', 'HREmployeeMobile', 'EmployeeWorkStatus', 'N'),
  ('P', 'Хийгдэж байгаа', 'HREmployeeMobile', 'EmployeeWorkStatus', 'P'),
  ('F', 'Дууссан', 'HREmployeeMobile', 'EmployeeWorkStatus', 'F');

-- Where employees register their time: a place with its radius (metres) and Wi-Fi access point. Сараа may register at
-- both, Бат at the head office.
CREATE TABLE TimeLocation (PkId INTEGER PRIMARY KEY, Name TEXT, Latitude DECIMAL, Longtitude DECIMAL, Radius INTEGER, WiFiBssId TEXT);
INSERT INTO TimeLocation VALUES (1, 'Төв оффис', 47.9185, 106.9177, 100, 'a4:2b:b0:11:22:33'), (2, 'Салбар', 47.9077, 106.8833, 150, 'a4:2b:b0:44:55:66');
CREATE TABLE EmployeeTimeLocation (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, TimeLocationPkId INTEGER);
INSERT INTO EmployeeTimeLocation VALUES (1, 2, 1), (2, 2, 2), (3, 1, 1);

-- Registrations (InOutMode 0 in, 1 out; RegisterType F finger-print device, G location, Q QR code, W Wi-Fi).
CREATE TABLE EmployeeInOutData (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, RegisterDate TEXT, InOutMode INTEGER, RegisterType TEXT,
  IsWorkDay TEXT, LocationPkId INTEGER);
INSERT INTO EmployeeInOutData (EmployeePkId, RegisterDate, InOutMode, RegisterType, IsWorkDay) VALUES
  (2, date('now', 'localtime', 'start of month') || 'T08:52:10', 0, 'F', 'Y'), (2, date('now', 'localtime', 'start of month') || 'T18:05:40', 1, 'F', 'Y'),
  (2, date('now', 'localtime', 'start of month', '+1 day') || 'T09:12:03', 0, 'F', 'Y');

-- QR codes shown by the office's screen: a generated code is valid once, a constant one on its day.
CREATE TABLE GeneratedQRCodeLog (PkId INTEGER PRIMARY KEY, HardwareId TEXT, ValidDate TEXT, IsValid TEXT, CreatedBy TEXT, CreatedDate TEXT,
  ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO GeneratedQRCodeLog (PkId, HardwareId, ValidDate, IsValid) VALUES
  (5001, 'QR-OFFICE-1', date('now', 'localtime') || 'T00:00:00', 'Y'), (5002, 'QR-OFFICE-1', date('now', 'localtime', '-1 day') || 'T00:00:00', 'N');

-- The time balance worked out per day (minutes): Сараа's first three days of the month, not yet verified.
CREATE TABLE EmployeeTimeBalance (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, Date TEXT, BeginTimeStr TEXT, EndTimeStr TEXT, LagMinute INTEGER,
  AbsentMinute INTEGER, FurloughMinute INTEGER, IllMinute INTEGER, WorkedMinute INTEGER, WorkOverMinute INTEGER, BreachMinute INTEGER,
  OutWorkMinute INTEGER, OtherMinute INTEGER, MainWorkMinute INTEGER, IsWorkDay TEXT, IsVerified TEXT);
INSERT INTO EmployeeTimeBalance (EmployeePkId, Date, BeginTimeStr, EndTimeStr, LagMinute, AbsentMinute, FurloughMinute, IllMinute, WorkedMinute,
  WorkOverMinute, BreachMinute, OutWorkMinute, OtherMinute, MainWorkMinute, IsWorkDay, IsVerified) VALUES
  (2, date('now', 'localtime', 'start of month') || 'T00:00:00', '08:52', '18:05', 0, 0, 210, 0, 270, 5, 0, 0, 0, 480, 'Y', 'N'),
  (2, date('now', 'localtime', 'start of month', '+1 day') || 'T00:00:00', '09:12', '18:00', 12, 0, 0, 0, 468, 0, 12, 0, 0, 480, 'Y', 'N'),
  (2, date('now', 'localtime', 'start of month', '+2 day') || 'T00:00:00', '', '', 0, 480, 0, 0, 0, 0, 480, 0, 0, 480, 'Y', 'N');

-- The app's menus of this part (its PkIds from 1101, kept as 01_framework.sql describes): five sub menus on Home's tiles,
-- after those of 24_hr.sql, each listing its screens. Both groups see them; the director's lists only directors (1).
WITH m (PkId, Id, Name, Type, Parent, ViewOrder) AS (VALUES
  (1101, 'TimeAttendance', 'Цаг бүртгэл', 'SubMenu', 180, 11),
  (1102, 'Salary', 'Цалин', 'SubMenu', 180, 12),
  (1103, 'Dashboards', 'Хяналтын самбар', 'SubMenu', 180, 13),
  (1104, 'Evaluation', 'Үнэлгээ', 'SubMenu', 180, 14),
  (1105, 'Work', 'Ажил үүрэг', 'SubMenu', 180, 15),
  (1111, 'TimeAttendanceGPS', 'Цаг бүртгэл /GPS/', 'TimeAttendanceActivity', 1101, 1),
  (1112, 'TimeAttendanceQR', 'Цаг бүртгэл /QR/', 'QRTimeAttendanceActivity', 1101, 2),
  (1113, 'TimeAttendanceWifi', 'Цаг бүртгэл /WiFi/', 'WifiTimeRegisterActivity', 1101, 3),
  (1114, 'EmployeeTimeAttendance', 'Ирцийн жагсаалт', 'EmployeeTimeAttendanceActivity', 1101, 4),
  (1115, 'EmployeeTimeBalance', 'Цагийн мэдээ', 'EmployeeTimeBalanceActivity', 1101, 5),
  (1116, 'EmployeeTimeBalanceByKPI', 'Цагийн хяналт', 'EmployeeTimeBalanceByKPIActivity', 1101, 6),
  (1121, 'EmployeeSalary', 'Цалин', 'EmployeeSalaryActivity', 1102, 1),
  (1122, 'PayableReceivable', 'Өглөг, авлага', 'PayableReceivableActivity', 1102, 2),
  (1131, 'SalaryDashboard', 'Цалингийн самбар', 'SalaryDashboardActivity', 1103, 1),
  (1132, 'WorkedTimeDashboard', 'Ажилласан цаг', 'WorkedTimeDashboardActivity', 1103, 2),
  (1133, 'FurloughDashboard', 'Чөлөө', 'FurloughDashboardActivity', 1103, 3),
  (1134, 'LagDashboard', 'Хоцролт', 'LagDashboardActivity', 1103, 4),
  (1135, 'AbsentDashboard', 'Таслалт', 'AbsentDashboardActivity', 1103, 5),
  (1136, 'VacationDashboard', 'Ээлжийн амралт', 'VacationDashboardActivity', 1103, 6),
  (1137, 'KPIDashboard', 'KPI', 'KPIDashboardActivity', 1103, 7),
  (1138, 'EmployeeSupplyDashboard', 'Хангамж', 'EmployeeSupplyDashboardActivity', 1103, 8),
  (1141, 'KPIValue', 'KPI үнэлгээ', 'KPIValueActivity', 1104, 1),
  (1142, 'MultiRaterDocumentList', '360 үнэлгээ', 'MultiRaterDocumentListActivity', 1104, 2),
  (1143, 'EmployeeMultiRaterList', 'Миний үнэлгээ', 'EmployeeMultiRaterListActivity', 1104, 3),
  (1151, 'EmployeeTaskList', 'Миний үүрэг даалгавар', 'EmployeeTaskListActivity', 1105, 1),
  (1152, 'TeamTaskList', 'Багийн үүрэг даалгавар', 'TeamTaskListActivity', 1105, 2),
  (1153, 'EmployeeWorkPlanList', 'Миний ажил', 'EmployeeWorkPlanListActivity', 1105, 3),
  (1154, 'EmployeeDailyReportList', 'Миний өдрийн тайлан', 'EmployeeDailyReportListActivity', 1105, 4),
  (1155, 'DirectorTaskList', 'Үүрэг даалгавар', 'DirectorTaskListActivity', 1105, 5),
  (1156, 'DirectorWorkPlanList', 'Ажилчдын төлөвлөгөө', 'DirectorWorkPlanListActivity', 1105, 6),
  (1157, 'DirectorDailyReportList', 'Өдрийн тайлан', 'DirectorDailyReportListActivity', 1105, 7))
INSERT INTO Menu (PkId, Id, Name, ImageSource, LinkSource, MenuType, ParentPkId, ShowInNavbar, SortedOrder, SystemName, ViewOrder, HasSeperator, Status, MenuId)
SELECT PkId, Id, Name, 'ic_list', CASE WHEN Type LIKE '%Activity' THEN 'SolmeVik.HREmployeeMobile;SolmeVik.HREmployeeMobile.Activities.' || Type END,
       CASE WHEN Type = 'SubMenu' THEN 'SubMenu' ELSE 'Form' END, Parent, 'N', CAST(PkId AS TEXT), 'HREmployeeMobile', ViewOrder, 'N', 'Y', PkId
FROM m;
WITH g (PkId) AS (VALUES (1), (2))
INSERT INTO MenuPermission (UserGroupPkId, MenuPkId, Permission, PermissionName, Status)
SELECT g.PkId, m.PkId, CASE WHEN m.MenuType = 'SubMenu' THEN 'ViewTile' ELSE 'View' END, 'View', 'Y'
FROM Menu m CROSS JOIN g
WHERE m.SystemName = 'HREmployeeMobile' AND m.PkId BETWEEN 1101 AND 1199 AND (g.PkId = 1 OR m.PkId NOT IN (1155, 1156, 1157));

-- A team is picked by the code edit MobileTeam (its own lookup list is the app's team list).
INSERT INTO CodeEditConfig (Id, Name, EntryAssemblyName, EntryClassName, ListAssemblyName, ListClassName, ListModelName, ModelName, SystemName) VALUES
  ('MobileTeam', 'Баг', NULL, NULL, 'SolmeVik.HREmployeeMobile', 'SolmeVik.HREmployeeMobile.TeamListActivity', 'Team', 'Team', 'HREmployeeMobile');

-- Salary cards by payroll month, as the payroll prints them: column A what was accrued, B what was deducted, C what was
-- paid; Сараа's of this month and the last.
CREATE TABLE SalaryCard (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, PayrollYear INTEGER, PayrollMonth INTEGER, Sequence INTEGER,
  AProperty TEXT, AValue DECIMAL, BProperty TEXT, BValue DECIMAL, CProperty TEXT, CValue DECIMAL);
WITH p (Months, Sequence, AProperty, AValue, BProperty, BValue, CProperty, CValue) AS (VALUES
  (0, 1, 'Үндсэн цалин', 2500000, 'НДШ', 335800, 'Гарт олгох', 2325780), (0, 2, 'Илүү цагийн нэмэгдэл', 120000, 'ХХОАТ', 258420, 'Урьдчилгаа', 1000000),
  (0, 3, 'Урамшуулал', 300000, NULL, 0, 'Үлдэгдэл', 1325780),
  (-1, 1, 'Үндсэн цалин', 2500000, 'НДШ', 287500, 'Гарт олгох', 1991250), (-1, 2, 'Илүү цагийн нэмэгдэл', 0, 'ХХОАТ', 221250, 'Урьдчилгаа', 1000000),
  (-1, 3, NULL, 0, NULL, 0, 'Үлдэгдэл', 991250))
INSERT INTO SalaryCard (EmployeePkId, PayrollYear, PayrollMonth, Sequence, AProperty, AValue, BProperty, BValue, CProperty, CValue)
SELECT 2, CAST(strftime('%Y', 'now', 'localtime', 'start of month', Months || ' month') AS INTEGER),
       CAST(strftime('%m', 'now', 'localtime', 'start of month', Months || ' month') AS INTEGER), Sequence, AProperty, AValue, BProperty, BValue, CProperty, CValue
FROM p;

-- The employee's accounts with the company: RCV what he owes it (a loan), PBL what it owes him (his salary).
CREATE TABLE EmployeeAccountLine (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT, DocumentDesc TEXT,
  AccountId INTEGER, AccountName TEXT, AccountType TEXT, DebitAmt DECIMAL, CreditAmt DECIMAL);
INSERT INTO EmployeeAccountLine (EmployeePkId, DocumentDate, DocumentNumber, DocumentDesc, AccountId, AccountName, AccountType, DebitAmt, CreditAmt) VALUES
  (2, date('now', 'localtime', 'start of month', '-1 month') || 'T00:00:00', 'ЗМ-0112', 'Ажилтны зээл', 1201, 'Ажилтны авлага', 'RCV', 600000, 0),
  (2, date('now', 'localtime', 'start of month') || 'T00:00:00', 'ЦС-0031', 'Цалингаас суутгав', 1201, 'Ажилтны авлага', 'RCV', 0, 200000),
  (2, date('now', 'localtime', 'start of month') || 'T00:00:00', 'ЦБ-0031', 'Цалин бодолт', 3101, 'Цалингийн өглөг', 'PBL', 0, 2325780),
  (2, date('now', 'localtime', 'start of month') || 'T00:00:00', 'ЦО-0031', 'Урьдчилгаа олгов', 3101, 'Цалингийн өглөг', 'PBL', 1000000, 0);

-- The dashboards' monthly figures of Сараа (hours, days), worked out from his time balance and requests: January of last
-- year and this year and June of last year.
CREATE TABLE EmployeeMonthBalance (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, Year INTEGER, Month INTEGER, WorkDays INTEGER, MainHour INTEGER,
  WorkedHour INTEGER, OverHour INTEGER, WorkOverHour INTEGER, WeekendOverHour INTEGER, LagHour INTEGER, FurloughHour INTEGER, IllHour INTEGER,
  AbsentHour INTEGER, VacationDays INTEGER);
WITH m (Years, Month, WorkDays, MainHour, WorkedHour, OverHour, WorkOverHour, WeekendOverHour, LagHour, FurloughHour, IllHour, AbsentHour, VacationDays) AS (VALUES
  (-1, 1, 21, 168, 160, 6, 4, 2, 3, 8, 0, 0, 0), (-1, 6, 20, 160, 150, 4, 4, 0, 2, 0, 16, 8, 10), (0, 1, 22, 176, 172, 10, 6, 4, 1, 4, 0, 0, 5))
INSERT INTO EmployeeMonthBalance (EmployeePkId, Year, Month, WorkDays, MainHour, WorkedHour, OverHour, WorkOverHour, WeekendOverHour, LagHour, FurloughHour,
  IllHour, AbsentHour, VacationDays)
SELECT 2, CAST(strftime('%Y', 'now', 'localtime') AS INTEGER) + Years, Month, WorkDays, MainHour, WorkedHour, OverHour, WorkOverHour, WeekendOverHour, LagHour,
       FurloughHour, IllHour, AbsentHour, VacationDays FROM m;

-- Payroll totals by month (what the salary dashboard sums): due, rewards, base salary, overtime pay and all additions.
CREATE TABLE EmployeePayroll (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, PayrollYear INTEGER, PayrollMonth INTEGER, MonthlySalary DECIMAL,
  RewardSalary DECIMAL, OfficialSalary DECIMAL, ExtraTimeSalary DECIMAL, ExtraSalary DECIMAL);
WITH m (Years, Month, MonthlySalary, RewardSalary, OfficialSalary, ExtraTimeSalary, ExtraSalary) AS (VALUES
  (-1, 1, 2300000, 0, 2200000, 100000, 100000), (-1, 6, 2500000, 300000, 2200000, 0, 300000), (0, 1, 2620000, 0, 2500000, 120000, 120000))
INSERT INTO EmployeePayroll (EmployeePkId, PayrollYear, PayrollMonth, MonthlySalary, RewardSalary, OfficialSalary, ExtraTimeSalary, ExtraSalary)
SELECT 2, CAST(strftime('%Y', 'now', 'localtime') AS INTEGER) + Years, Month, MonthlySalary, RewardSalary, OfficialSalary, ExtraTimeSalary, ExtraSalary FROM m;

-- KPI evaluations by month (EvaluationType M) or quarter (Q): each property's weight and the percent reached; Сараа's of
-- last month and of January last year.
CREATE TABLE KPIEvaluation (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, EvaluationYear INTEGER, EvaluationMonth INTEGER, EvaluationType TEXT,
  KPIPropertyPkId INTEGER, KPIPropertyId TEXT, KPIPropertyName TEXT, KPIPercent DECIMAL, ActualPercent DECIMAL, PropertyDescription TEXT);
WITH k (Months, PkId, Id, Name, KPIPercent, ActualPercent, Description) AS (VALUES
  (-1, 1, 'K01', 'Төлөвлөгөөний биелэлт', 50, 90, 'Сарын ажлын төлөвлөгөө'), (-1, 2, 'K02', 'Харилцагчийн сэтгэл ханамж', 30, 80, 'Судалгааны дүн'),
  (-1, 3, 'K03', 'Сахилга бат', 20, 100, 'Хоцролт, таслалтгүй'),
  (-100, 1, 'K01', 'Төлөвлөгөөний биелэлт', 50, 70, NULL), (-100, 2, 'K02', 'Харилцагчийн сэтгэл ханамж', 30, 90, NULL), (-100, 3, 'K03', 'Сахилга бат', 20, 100, NULL))
INSERT INTO KPIEvaluation (EmployeePkId, EvaluationYear, EvaluationMonth, EvaluationType, KPIPropertyPkId, KPIPropertyId, KPIPropertyName, KPIPercent, ActualPercent, PropertyDescription)
SELECT 2, CASE Months WHEN -100 THEN CAST(strftime('%Y', 'now', 'localtime') AS INTEGER) - 1 ELSE CAST(strftime('%Y', 'now', 'localtime', 'start of month', '-1 month') AS INTEGER) END,
       CASE Months WHEN -100 THEN 1 ELSE CAST(strftime('%m', 'now', 'localtime', 'start of month', '-1 month') AS INTEGER) END, 'M', PkId, Id, Name, KPIPercent, ActualPercent, Description
FROM k;

-- Supplies handed to employees by year and kind, in money.
CREATE TABLE EmployeeSupplyAmount (PkId INTEGER PRIMARY KEY, EmployeePkId INTEGER, Year INTEGER, SupplyTypePkId INTEGER, SupplyTypeName TEXT, Amount DECIMAL);
INSERT INTO EmployeeSupplyAmount (EmployeePkId, Year, SupplyTypePkId, SupplyTypeName, Amount) VALUES
  (2, CAST(strftime('%Y', 'now', 'localtime') AS INTEGER) - 1, 1, 'Ажлын хувцас', 180000), (2, CAST(strftime('%Y', 'now', 'localtime') AS INTEGER) - 1, 2, 'Гутал', 120000),
  (2, CAST(strftime('%Y', 'now', 'localtime') AS INTEGER), 1, 'Ажлын хувцас', 200000);

-- 360° evaluation: a document lists the employees evaluated by a template's properties; each of them rates the others
-- (a rating is a document MultiRaterEvaluationSave: its header and a line per property, 0-5). Сараа has rated Бат.
CREATE TABLE MultiRaterTemplate (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT);
INSERT INTO MultiRaterTemplate VALUES (1, 'T01', 'Ажилтны 360 үнэлгээ');
CREATE TABLE MultiRaterProperty (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, MultiRaterTemplatePkId INTEGER, Status TEXT);
INSERT INTO MultiRaterProperty VALUES (1, 'P01', 'Хамтын ажиллагаа', 1, 'Y'), (2, 'P02', 'Санаачилга', 1, 'Y'), (3, 'P03', 'Харилцаа', 1, 'Y');
CREATE TABLE MultiRaterEvaluationHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT, DocumentDesc TEXT,
  DocumentType TEXT, OrganizationPkId INTEGER, DepartmentPkId INTEGER, DocumentStatus TEXT);
INSERT INTO MultiRaterEvaluationHeader VALUES (700, 700, date('now', 'localtime', 'start of month') || 'T00:00:00', '360-01', 'Улирлын 360 үнэлгээ', 'MultiRaterEvaluation', 1, 11, 'Open');
CREATE TABLE MultiRaterEvaluationLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, EmployeePkId INTEGER, MultiRaterTemplatePkId INTEGER);
INSERT INTO MultiRaterEvaluationLine VALUES (701, 700, 1, 1), (702, 700, 2, 1);
CREATE TABLE MultiRaterEvaluationSaveHeader (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT, DocumentDesc TEXT,
  DocumentType TEXT, MultiRaterEvaluationHeaderPkId INTEGER, EmployeePkId INTEGER, EvaluateEmployeePkId INTEGER, MultiRaterTemplatePkId INTEGER,
  MultiRaterEvaluationValue DECIMAL, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
CREATE TABLE MultiRaterEvaluationSaveLine (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, MultiRaterTemplatePkId INTEGER, MultiRaterPropertyPkId INTEGER,
  MultiRaterPropertyName TEXT, MultiRaterEvaluationValue DECIMAL, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO Document (PkId, DocumentDate, DocumentType, DocumentNumber, SystemName) VALUES
  (710, date('now', 'localtime', 'start of month') || 'T00:00:00', 'MultiRaterEvaluationSave', '360-01-01', 'HREmployeeMobile');
INSERT INTO MultiRaterEvaluationSaveHeader (PkId, DocumentPkId, DocumentDate, DocumentNumber, DocumentType, MultiRaterEvaluationHeaderPkId, EmployeePkId,
  EvaluateEmployeePkId, MultiRaterTemplatePkId, MultiRaterEvaluationValue) VALUES
  (710, 710, date('now', 'localtime', 'start of month') || 'T00:00:00', '360-01-01', 'MultiRaterEvaluationSave', 700, 1, 2, 1, 4);
INSERT INTO MultiRaterEvaluationSaveLine (PkId, DocumentPkId, MultiRaterTemplatePkId, MultiRaterPropertyPkId, MultiRaterPropertyName, MultiRaterEvaluationValue) VALUES
  (711, 710, 1, 1, 'Хамтын ажиллагаа', 4), (712, 710, 1, 2, 'Санаачилга', 5), (713, 710, 1, 3, 'Харилцаа', 3);

-- Teams of a department and their members.
CREATE TABLE Team (PkId INTEGER PRIMARY KEY, Id TEXT, Name TEXT, DepartmentPkId INTEGER, Status TEXT);
INSERT INTO Team VALUES (1, 'TM01', 'Сонгон шалгаруулалтын баг', 12, 'Y'), (2, 'TM02', 'Мобайл хөгжүүлэлтийн баг', 13, 'Y');
CREATE TABLE EmployeeTeamConfig (PkId INTEGER PRIMARY KEY, TeamPkId INTEGER, EmployeePkId INTEGER, EmployeeId TEXT, EmployeeName TEXT,
  PositionPkId INTEGER, PositionName TEXT, PositionId TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO EmployeeTeamConfig (PkId, TeamPkId, EmployeePkId, EmployeeId, EmployeeName, PositionPkId, PositionName, PositionId) VALUES
  (1, 1, 2, 'Сараа', 'Ганболд Сараа', 2, 'Хүний нөөцийн менежер', 'P02'), (2, 2, 2, 'Сараа', 'Ганболд Сараа', 2, 'Хүний нөөцийн менежер', 'P02');

-- Tasks a director gives an employee or a team (documents DirectorTask): status Pending, Preparing, Completed or
-- Cancelled, the performance (0-100) the employee reports, the director's rating (0-5), a voice note (base64).
CREATE TABLE DirectorTask (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT, DocumentDesc TEXT, DocumentType TEXT,
  OrganizationPkId INTEGER, DepartmentPkId INTEGER, EmployeePkId INTEGER, TeamPkId INTEGER, TaskDescription TEXT, TaskLevel INTEGER, BeginDate TEXT,
  EndDate TEXT, TaskPerformanceDate TEXT, TaskPerformance INTEGER, Goal TEXT, TaskStatus TEXT, EmployeeDescription TEXT, DirectorEmployeePkId INTEGER,
  DirectorRate INTEGER, TaskVoice TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
WITH t (PkId, DepartmentPkId, EmployeePkId, TeamPkId, TaskDescription, TaskLevel, TaskStatus, TaskPerformance, Goal) AS (VALUES
  (800, 12, 2, NULL, 'Хүний нөөцийн улирлын тайлан бэлтгэх', 2, 'Pending', 0, 'Тайланг хугацаанд нь өгөх'),
  (801, 12, 2, NULL, 'Ажлын байрны тодорхойлолтуудыг шинэчлэх', 1, 'Completed', 100, NULL),
  (802, 13, NULL, 2, 'Мобайл аппын шинэ хувилбар гаргах', 2, 'Preparing', 40, 'Дэлгүүрт байршуулах'))
INSERT INTO DirectorTask (PkId, DocumentPkId, DocumentDate, DocumentNumber, DocumentType, OrganizationPkId, DepartmentPkId, EmployeePkId, TeamPkId,
  TaskDescription, TaskLevel, BeginDate, EndDate, TaskPerformanceDate, TaskPerformance, Goal, TaskStatus, DirectorEmployeePkId, DirectorRate)
SELECT PkId, PkId, date('now', 'localtime', 'start of month') || 'T00:00:00', 'ҮД-' || PkId, 'DirectorTask', 1, DepartmentPkId, EmployeePkId, TeamPkId,
       TaskDescription, TaskLevel, date('now', 'localtime', 'start of month') || 'T00:00:00', date('now', 'localtime', 'start of month', '+14 days') || 'T00:00:00',
       CASE WHEN TaskPerformance > 0 THEN date('now', 'localtime', 'start of month', '+1 day') || 'T00:00:00' END, TaskPerformance, Goal, TaskStatus, 1,
       CASE TaskStatus WHEN 'Completed' THEN 5 ELSE 0 END
FROM t;
INSERT INTO Document (PkId, DocumentDate, DocumentType, DocumentNumber, SystemName)
SELECT PkId, DocumentDate, DocumentType, DocumentNumber, 'HREmployeeMobile' FROM DirectorTask;

-- Work plans of an employee or a team for a period (WorkPlanType Day, Week, Month, Season, HalfYear, Year), the
-- director who set it and the one who checks its performance; each line a work with its points, the employee's own
-- percent and status (N new, P in progress, F finished) and the checker's percent. Сараа's and her team's of this
-- month, and hers of this year.
CREATE TABLE EmployeeWorkPlan (PkId INTEGER PRIMARY KEY, DepartmentPkId INTEGER, WorkPlanType TEXT, BeginDate TEXT, EndDate TEXT, PlanStatus TEXT,
  DirectorEmployeePkId INTEGER, CompletionEmployeePkId INTEGER, EmployeePkId INTEGER, TeamPkId INTEGER);
INSERT INTO EmployeeWorkPlan VALUES
  (900, 12, 'Month', date('now', 'localtime', 'start of month') || 'T00:00:00', date('now', 'localtime', 'start of month', '+1 month', '-1 day') || 'T00:00:00', 'Approved', 1, 1, 2, NULL),
  (901, 12, 'Month', date('now', 'localtime', 'start of month') || 'T00:00:00', date('now', 'localtime', 'start of month', '+1 month', '-1 day') || 'T00:00:00', 'Approved', 1, 1, NULL, 1),
  (902, 12, 'Year', date('now', 'localtime', 'start of year') || 'T00:00:00', date('now', 'localtime', 'start of year', '+1 year', '-1 day') || 'T00:00:00', 'Approved', 1, 1, 2, NULL);
CREATE TABLE EmployeeWorkPlanLine (PkId INTEGER PRIMARY KEY, EmployeeWorkPlanPkId INTEGER, CompletionEmployeePkId INTEGER, CompletionEmployeeId TEXT,
  CompletionEmployeeName TEXT, WorkName TEXT, WorkTypePkId INTEGER, WorkTypeId TEXT, WorkTypeName TEXT, WorkDesc TEXT, PlanType TEXT, BeginDate TEXT,
  EndDate TEXT, ProjectPkId INTEGER, ProjectId TEXT, ProjectName TEXT, Goal TEXT, WorkSequence INTEGER, MainPoint DECIMAL, PersonalPercent DECIMAL,
  PersonalPoint DECIMAL, PersonalDesc TEXT, CompletionEmployeePercent DECIMAL, CompletionPoint DECIMAL, CompletionEmployeeDesc TEXT, PlanStatus TEXT,
  EmployeeWorkStatus TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
WITH l (PkId, Plan, WorkName, WorkTypeName, ProjectName, Sequence, MainPoint, PersonalPercent, CompletionPercent, Status, PlanStatus) AS (VALUES
  (9001, 900, 'Сонгон шалгаруулалт зохион байгуулах', 'Үндсэн ажил', 'Ажилд авах', 1, 40, NULL, NULL, 'N', 'Approved'),
  (9002, 900, 'Сургалтын төлөвлөгөө гаргах', 'Үндсэн ажил', NULL, 2, 30, 50, NULL, 'P', 'Approved'),
  (9003, 900, 'Сарын тайлан', 'Тайлан', NULL, 3, 30, 100, 90, 'F', 'ApprovedPerformance'),
  (9011, 901, 'Ярилцлагын асуулт бэлтгэх', 'Үндсэн ажил', 'Ажилд авах', 1, 100, 60, NULL, 'P', 'Approved'),
  (9021, 902, 'Хүний нөөцийн бодлого шинэчлэх', 'Стратеги', NULL, 1, 100, NULL, NULL, 'N', 'Approved'))
INSERT INTO EmployeeWorkPlanLine (PkId, EmployeeWorkPlanPkId, CompletionEmployeePkId, CompletionEmployeeId, CompletionEmployeeName, WorkName, WorkTypeName,
  PlanType, BeginDate, EndDate, ProjectName, WorkSequence, MainPoint, PersonalPercent, PersonalPoint, CompletionEmployeePercent, CompletionPoint, PlanStatus, EmployeeWorkStatus)
SELECT l.PkId, l.Plan, 1, 'Бат', 'Дорж Бат', l.WorkName, l.WorkTypeName, 'P', p.BeginDate, p.EndDate, l.ProjectName, l.Sequence, l.MainPoint,
       l.PersonalPercent, l.PersonalPercent * l.MainPoint / 100, l.CompletionPercent, l.CompletionPercent * l.MainPoint / 100, l.PlanStatus, l.Status
FROM l JOIN EmployeeWorkPlan p ON p.PkId = l.Plan;

-- Daily reports (documents DailyReport): Сараа's of the month's first two days.
CREATE TABLE EmployeeDailyReport (PkId INTEGER PRIMARY KEY, DocumentPkId INTEGER, DocumentDate TEXT, DocumentNumber TEXT, DocumentDesc TEXT, DocumentType TEXT,
  EmployeePkId INTEGER, Description TEXT, CreatedBy TEXT, CreatedDate TEXT, ModifiedBy TEXT, ModifiedDate TEXT);
INSERT INTO EmployeeDailyReport (PkId, DocumentPkId, DocumentDate, DocumentNumber, DocumentType, EmployeePkId, Description) VALUES
  (950, 950, date('now', 'localtime', 'start of month') || 'T00:00:00', 'ӨТ-950', 'DailyReport', 2, 'Ажил горилогчидтой ярилцлага хийв'),
  (951, 951, date('now', 'localtime', 'start of month', '+1 day') || 'T00:00:00', 'ӨТ-951', 'DailyReport', 2, 'Сургалтын хөтөлбөр бэлтгэв');
INSERT INTO Document (PkId, DocumentDate, DocumentType, DocumentNumber, SystemName)
SELECT PkId, DocumentDate, DocumentType, DocumentNumber, 'HREmployeeMobile' FROM EmployeeDailyReport;
