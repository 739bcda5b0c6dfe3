-- Schema and seed rows of database fenlenix, loaded by start.sh into a newly created database.
SET NAMES utf8mb4;

-- Sign-in (login.aspx). Passwords are stored as MyFunction.EncodePassword gives them.
CREATE TABLE staff (
  staff_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  staff_username VARCHAR(50) NOT NULL UNIQUE,
  staff_password VARCHAR(50) NOT NULL,
  staff_last_signin DATETIME NULL
);
INSERT INTO staff (staff_id, staff_username, staff_password) VALUES
  (1, 'admin', '21-23-2F-29-7A-57-A5-A7-43-89-4A-0E-4A-80-1F-C3');

-- The side menu: one menu per page, each with one item; link_to_role_id lists the staff ids
-- that see it, wrapped in commas.
CREATE TABLE menu (
  menu_id SMALLINT NOT NULL PRIMARY KEY,
  menu_name VARCHAR(100) NOT NULL,
  menu_css_class VARCHAR(50) NOT NULL DEFAULT '',
  menu_order INT NOT NULL
);
CREATE TABLE menuitem (
  menuitem_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  menu_id SMALLINT NOT NULL,
  menu_link VARCHAR(200) NOT NULL,
  link_to_role_id VARCHAR(200) NOT NULL,
  menu_item_order INT NOT NULL DEFAULT 1
);
INSERT INTO menu (menu_id, menu_name, menu_order) VALUES
  (1, 'Terminals', 1), (2, 'Command Queue', 2), (3, 'Employees', 3), (4, 'Upload User', 4),
  (5, 'Upload Template', 5), (7, 'Transactions', 7), (8, 'System Log', 8),
  (9, 'Admin Accounts', 9), (10, 'New User Account', 10), (11, 'Profile', 11), (12, 'Change Password', 12),
  (13, 'System Settings', 13), (14, 'Backup and Restore', 14), (15, 'News', 15),
  (16, 'Real-time Transactions', 16), (17, 'Real-time Employee Status', 17), (18, 'Real-time Commands', 18),
  (19, 'Real-time System Log', 19);
INSERT INTO menuitem (menu_id, menu_link, link_to_role_id) VALUES
  (1, 'terminal.aspx', ',1,'), (2, 'terminalqueue.aspx', ',1,'), (3, 'employee.aspx', ',1,'),
  (4, 'uploaduser.aspx', ',1,'), (5, 'upload_template.aspx', ',1,'),
  (7, 'transaction.aspx', ',1,'), (8, 'systemlog.aspx', ',1,'), (9, 'admin.aspx', ',1,'),
  (10, 'userentry.aspx', ',1,'), (11, 'profile.aspx', ',1,'), (12, 'changepassword.aspx', ',1,'),
  (13, 'systemsetting.aspx', ',1,'), (14, 'restore.aspx', ',1,'), (15, 'home.aspx', ',1,'),
  (16, 'realtransaction.aspx', ',1,'), (17, 'realemployee.aspx', ',1,'), (18, 'realcommand.aspx', ',1,'),
  (19, 'realsystemlog.aspx', ',1,');

-- Settings: login copies each row into the session, the name as key and the value as value.
CREATE TABLE systemsetup (
  setup_name VARCHAR(100) NOT NULL PRIMARY KEY,
  setup_value VARCHAR(255) NOT NULL DEFAULT ''
);
INSERT INTO systemsetup (setup_name, setup_value) VALUES
  ('Culture', 'English-US'),
  ('Languages', 'en'),
  ('NewsFeedURL', 'http://127.0.0.1:8081/RSS.xml');

-- Accounts: change password, profile, forgotten password, new user accounts
-- One account store: staff (login.aspx) with the columns the account pages edit; the names the
-- pages use for it are views over staff, so a password changed, reset or created on one page is
-- the one login checks. staff_status and the dates also serve the admin accounts page.
ALTER TABLE staff
  ADD staff_name VARCHAR(100) NOT NULL DEFAULT '',
  ADD staff_address VARCHAR(255) NOT NULL DEFAULT '',
  ADD staff_phone VARCHAR(50) NOT NULL DEFAULT '',
  ADD staff_email VARCHAR(100) NOT NULL DEFAULT '',
  ADD staff_remark VARCHAR(255) NOT NULL DEFAULT '',
  ADD staff_group_id INT NOT NULL DEFAULT 0,
  ADD staff_status VARCHAR(20) NOT NULL DEFAULT 'Active',
  ADD staff_created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ADD staff_modified DATETIME NULL;
UPDATE staff SET staff_name = 'Administrator', staff_email = 'admin@localhost', staff_group_id = 1 WHERE staff_id = 1;
-- changepassword (USER_ID, USERPASSWORD) and userentry (es_User_*; its remark goes to gp_id).
CREATE VIEW `user` AS SELECT staff_id AS USER_ID, staff_password AS USERPASSWORD,
  staff_id AS es_User_ID, staff_username AS es_User_name, staff_name AS es_User_full_name,
  staff_address AS es_User_address, staff_phone AS es_User_phone_no, staff_email AS es_User_email,
  staff_created AS es_User_acc_create, staff_modified AS es_User_acc_modify,
  staff_group_id AS es_User_Grp_ID, staff_password AS es_User_pwd, staff_remark AS gp_id
  FROM staff;
-- profile.
CREATE VIEW users AS SELECT staff_id AS Id, staff_username AS Username, staff_name AS Name,
  staff_address AS Address, staff_phone AS PhoneNo, staff_email AS Email FROM staff;
-- forgot_password: every account may ask for a new password (status_time '0').
CREATE VIEW password_change AS SELECT staff_id AS user_id, staff_username AS user_name,
  staff_email AS user_email, staff_password AS user_password, '0' AS status_time FROM staff;

-- userentry's module-permission grid: modules by row (row 1 has no Edit or Delete box, row 3 no
-- Edit box; CreateAccount is hidden and always granted), and the rights per account.
CREATE TABLE user_module (
  module_id INT NOT NULL PRIMARY KEY,
  module_name VARCHAR(100) NOT NULL
);
INSERT INTO user_module (module_id, module_name) VALUES
  (1, 'Tencao_esa_Terminal_List'), (2, 'Tencao_esa_User_Access_Mngment'), (3, 'Tencao_esa_System_Log'),
  (4, 'View Only'), (5, 'CreateAccount');
CREATE TABLE user_access (
  es_grp_id INT NOT NULL,
  es_module_id INT NOT NULL,
  ls_update DATETIME NOT NULL,
  es_access TINYINT NOT NULL DEFAULT 0,
  es_modify TINYINT NOT NULL DEFAULT 0,
  es_delete TINYINT NOT NULL DEFAULT 0,
  PRIMARY KEY (es_grp_id, es_module_id)
);
-- admin (staff 1) holds every right on every module; login reads these rights.
INSERT INTO user_access (es_grp_id, es_module_id, ls_update, es_access, es_modify, es_delete)
  SELECT 1, module_id, NOW(), 1, 1, 1 FROM user_module;

-- Mail (forgot_password reads fenlenix_system): the SMTP stand-in that start.sh runs. The rows
-- carry the session names systemsetting.aspx reads and, in system_name, forgot_password's names.
ALTER TABLE systemsetup ADD system_name VARCHAR(100) NULL;
CREATE VIEW fenlenix_system AS SELECT system_name, setup_value FROM systemsetup WHERE system_name IS NOT NULL;
INSERT INTO systemsetup (setup_name, setup_value, system_name) VALUES
  ('SMTP', '127.0.0.1', 'SERVER_ADDRESS'), ('Port', '2525', 'SERVER_PORT'),
  ('Email_Address', 'fenlenix@localhost', 'USER_EMAIL'), ('Email_Password', '', 'USER_PASSWORD')
  ON DUPLICATE KEY UPDATE system_name = VALUES(system_name);

-- Admin accounts
-- admin.aspx's accounts are the one store: adminuser is a view over staff (a new account of
-- userentry is listed; a login, name or password saved here is the one login checks). Group 1
-- (userentry's Administrator) are the system administrators whose module rights the dialog edits.
ALTER TABLE staff ADD staff_userlogin VARCHAR(50) NOT NULL DEFAULT '';
CREATE VIEW adminuser AS SELECT staff_id AS field_id, staff_username AS login, staff_name AS adminname,
  staff_password AS password, staff_email AS email, staff_created AS createddate,
  staff_last_signin AS lastlogin, staff_status AS status, staff_userlogin AS userlogin,
  IF(staff_group_id = 1, 'system administrator', 'user') AS userrole, 'admin' AS isWho
  FROM staff;
-- The dialog's modules are userentry's modules, named as admin.aspx names them, and its rights
-- rows are userentry's user_access rows.
CREATE VIEW tabs AS SELECT module_id AS field_id, CASE module_name WHEN 'Tencao_esa_Terminal_List' THEN 'terminal'
  WHEN 'Tencao_esa_User_Access_Mngment' THEN 'admin' WHEN 'Tencao_esa_System_Log' THEN 'terminallog'
  WHEN 'View Only' THEN 'transaction' WHEN 'CreateAccount' THEN 'Profile' ELSE module_name END AS page_title,
  '1' AS status FROM user_module;
CREATE VIEW adminprivilege AS SELECT es_grp_id AS adminuserid, es_module_id AS tab_id, ls_update AS createddate,
  es_access AS credential, es_modify AS information, es_delete AS history FROM user_access;
INSERT IGNORE INTO systemsetup (setup_name, setup_value) VALUES
  ('recordPerPage', '5'), ('languagePreference', 'English-US');

-- Attendance transactions, the system log, and the auto-suggest data page
-- Punches (transaction.aspx): change_status 0 = IN, 1 = OUT; the door shown is device_location,
-- or door_no when it is empty. Seed dates count from the first day of the month the schema is
-- loaded in, so the default range (the current month) always holds them.
CREATE TABLE employees (
  emp_code VARCHAR(20) NOT NULL PRIMARY KEY,
  emp_name VARCHAR(100) NOT NULL DEFAULT ''
);
CREATE TABLE tbltimetran (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  emp_id VARCHAR(20) NOT NULL,
  time_from DATETIME NOT NULL,
  change_status INT NOT NULL DEFAULT 0,
  device_location VARCHAR(100) NULL,
  door_no VARCHAR(20) NOT NULL DEFAULT '',
  KEY (time_from)
);
INSERT INTO employees (emp_code, emp_name) VALUES
  ('E1001', 'Alice Tan'), ('E1002', 'Bala Kumar'), ('E1003', 'Chen Wei'), ('E2001', 'Dina Rahman');
SET @m = TIMESTAMP(DATE_FORMAT(CURDATE(), '%Y-%m-01'));
INSERT INTO tbltimetran (emp_id, time_from, change_status, device_location, door_no)
SELECT e.emp_code, @m + INTERVAL d.d DAY + INTERVAL IF(s.s = 0, 480 + e.k, 1020 + e.k) MINUTE, s.s, NULL, IF(s.s = 0, '1', '2')
FROM (SELECT 'E1001' emp_code, 1 k UNION ALL SELECT 'E1002', 2 UNION ALL SELECT 'E1003', 3) e,
     (SELECT 0 d UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3) d,
     (SELECT 0 s UNION ALL SELECT 1) s;
INSERT INTO tbltimetran (emp_id, time_from, change_status, device_location, door_no) VALUES
  ('E2001', @m + INTERVAL 9 HOUR, 0, 'Main Door', '3'),
  ('E2001', @m - INTERVAL 3 DAY + INTERVAL 9 HOUR, 0, 'Main Door', '3'),
  ('E9999', @m + INTERVAL 4 DAY + INTERVAL 12 HOUR, 2, '', '4');

-- The system log (systemlog.aspx). The 'Purge test' entries are the ones the delete tests remove.
CREATE TABLE systemlog (
  SLID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  siActivityTemplate VARCHAR(100) NOT NULL DEFAULT '',
  SLTransactionTemplate VARCHAR(100) NOT NULL DEFAULT '',
  SLLogin VARCHAR(50) NOT NULL DEFAULT '',
  SLTransactionPerform VARCHAR(100) NOT NULL DEFAULT '',
  SLRemark VARCHAR(255) NOT NULL DEFAULT '',
  SLIP VARCHAR(50) NOT NULL DEFAULT '',
  SLApplyTo VARCHAR(100) NOT NULL DEFAULT '',
  SLApplyToTemplate VARCHAR(100) NOT NULL DEFAULT '',
  SLActivityTime DATETIME NOT NULL,
  SLDateTime DATETIME NOT NULL
);
INSERT INTO systemlog (siActivityTemplate, SLTransactionTemplate, SLLogin, SLTransactionPerform, SLRemark, SLIP, SLApplyTo, SLApplyToTemplate, SLActivityTime, SLDateTime) VALUES
  ('Sign In', 'Login', 'admin', 'Staff', 'Signed in', '127.0.0.1', 'admin', 'Staff', @m + INTERVAL 8 HOUR, @m + INTERVAL 8 HOUR),
  ('Add Terminal', 'Add', 'admin', 'Terminal', 'Front gate', '127.0.0.1', 'T-0001', 'Terminal', @m + INTERVAL 1 DAY + INTERVAL 9 HOUR, @m + INTERVAL 1 DAY + INTERVAL 9 HOUR),
  ('Upload User', 'Upload', 'admin', 'Employee', 'E1001 to T-0001', '127.0.0.1', 'E1001', 'Employee', @m + INTERVAL 1 DAY + INTERVAL 10 HOUR, @m + INTERVAL 1 DAY + INTERVAL 10 HOUR),
  ('Upload User', 'Upload', 'admin', 'Employee', 'E1002 to T-0001', '127.0.0.1', 'E1002', 'Employee', @m + INTERVAL 1 DAY + INTERVAL 11 HOUR, @m + INTERVAL 1 DAY + INTERVAL 11 HOUR),
  ('Upload Template', 'Upload', 'admin', 'Template', 'E1001 finger 0', '127.0.0.1', 'E1001', 'Template', @m + INTERVAL 2 DAY + INTERVAL 9 HOUR, @m + INTERVAL 2 DAY + INTERVAL 9 HOUR),
  ('Edit Terminal', 'Edit', 'admin', 'Terminal', 'Renamed', '127.0.0.1', 'T-0001', 'Terminal', @m + INTERVAL 2 DAY + INTERVAL 14 HOUR, @m + INTERVAL 2 DAY + INTERVAL 14 HOUR),
  ('Backup Database', 'Backup', 'admin', 'Database', 'Full backup', '127.0.0.1', 'fenlenix', 'Database', @m + INTERVAL 3 DAY + INTERVAL 18 HOUR, @m + INTERVAL 3 DAY + INTERVAL 18 HOUR),
  ('Change Setting', 'Edit', 'admin', 'Setting', 'Page size', '127.0.0.1', 'PAGE_SIZE', 'Setting', @m + INTERVAL 4 DAY + INTERVAL 9 HOUR, @m + INTERVAL 4 DAY + INTERVAL 9 HOUR),
  ('Sign Out', 'Logout', 'admin', 'Staff', 'Signed out', '127.0.0.1', 'admin', 'Staff', @m + INTERVAL 4 DAY + INTERVAL 17 HOUR, @m + INTERVAL 4 DAY + INTERVAL 17 HOUR),
  ('Sign In', 'Login', 'admin', 'Staff', 'Signed in', '127.0.0.1', 'admin', 'Staff', @m + INTERVAL 5 DAY + INTERVAL 8 HOUR, @m + INTERVAL 5 DAY + INTERVAL 8 HOUR),
  ('Sign In', 'Login', 'admin', 'Staff', 'Signed in last month', '127.0.0.1', 'admin', 'Staff', @m - INTERVAL 2 DAY, @m - INTERVAL 2 DAY),
  ('Purge test', 'Delete', 'admin', 'Log', 'one', '127.0.0.1', 'P1', 'Log', @m + INTERVAL 6 DAY, @m + INTERVAL 6 DAY),
  ('Purge test', 'Delete', 'admin', 'Log', 'two', '127.0.0.1', 'P2', 'Log', @m + INTERVAL 6 DAY + INTERVAL 1 HOUR, @m + INTERVAL 6 DAY + INTERVAL 1 HOUR),
  ('Purge test', 'Delete', 'admin', 'Log', 'three', '127.0.0.1', 'P3', 'Log', @m + INTERVAL 6 DAY + INTERVAL 2 HOUR, @m + INTERVAL 6 DAY + INTERVAL 2 HOUR),
  ('Purge test', 'Delete', 'admin', 'Log', 'four', '127.0.0.1', 'P4', 'Log', @m + INTERVAL 6 DAY + INTERVAL 3 HOUR, @m + INTERVAL 6 DAY + INTERVAL 3 HOUR);

-- Auto-suggest sources (ASB/GetAutoSuggestData.aspx). eventTimeStamp keeps the event's stamp
-- number (date as yyyymmdd times 100, plus 200000) as hexadecimal text; decode gives the number
-- back. The page calls it as fenlenix.decode, since the native DECODE takes the bare name.
CREATE TABLE tbl_attcode (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  fid VARCHAR(20) NOT NULL,
  eventTimeStamp VARCHAR(20) NOT NULL,
  company VARCHAR(100) NOT NULL DEFAULT '',
  company_sz VARCHAR(100) NOT NULL DEFAULT '',
  firstname VARCHAR(100) NOT NULL DEFAULT '',
  position VARCHAR(100) NOT NULL DEFAULT ''
);
CREATE FUNCTION decode(stamp VARCHAR(20)) RETURNS BIGINT DETERMINISTIC RETURN CONV(stamp, 16, 10);
SET @today = HEX(DATE_FORMAT(CURDATE(), '%Y%m%d') * 100 + 200000);
INSERT INTO tbl_attcode (fid, eventTimeStamp, company, company_sz, firstname, position) VALUES
  ('1001', @today, 'Fenlenix Works', 'Shenzhen Works', 'Alice', 'Engineer'),
  ('1001', @today, 'Fenlenix Works', 'Shenzhen Works', 'Alice', 'Team Lead'),
  ('1001', HEX(DATE_FORMAT(CURDATE() - INTERVAL 1 DAY, '%Y%m%d') * 100 + 200000), 'Old Works', 'Old Works SZ', 'Alice', 'Trainee'),
  ('1002', @today, 'North Plant', 'North Plant SZ', 'Bala', 'Operator');

INSERT IGNORE INTO systemsetup (setup_name, setup_value) VALUES
  ('PagingRecord', '5'), ('JC_DateFormat', 'yyyy-MM-dd'),
  ('PAGE_SIZE', '5'), ('DATE_FORMAT', 'yyyy-MM-dd HH:mm:ss');

-- System settings, and database backup, restore, optimize and purge
-- systemsetting.aspx saves into tb_ad_Sys_Param (Preference_Name LIKE '%RowsPerPage%', ...), login
-- reloads the session from systemsetup, and each page reads a setting under its own session name.
-- sys_param relates each systemsetup row to the Preference_Name of the setting it carries, and the
-- view tb_ad_Sys_Param joins them, so one saved value updates every row that carries it. The date
-- formats other pages read are patterns, not this page's codes ("0 1"): only Dateformat carries it.
CREATE TABLE sys_param (
  setup_name VARCHAR(100) NOT NULL PRIMARY KEY,
  preference_name VARCHAR(100) NOT NULL
);
INSERT INTO sys_param (setup_name, preference_name) VALUES
  ('Dateformat', 'DateTimeFormat'),
  ('Num_Row', 'RowsPerPage'), ('recordPerPage', 'RowsPerPage'), ('PageSize', 'RowsPerPage'), ('PAGE_SIZE', 'RowsPerPage'),
  ('GridPagingTotalRecord', 'RowsPerPage'), ('modulepagerecord', 'RowsPerPage'), ('PagingRecord', 'RowsPerPage'),
  ('Num_RealTime_Row', 'RealTimeRows'),
  ('AutoRefresh', 'AutoRefresh'), ('setrefreshtime', 'AutoRefresh'), ('BrowserRefreshTime', 'AutoRefresh'),
  ('SMTP', 'SMTP'), ('Port', 'Port'), ('Email_Address', 'Email_Address'), ('Email_Password', 'Email_Password');
CREATE VIEW tb_ad_Sys_Param AS SELECT p.preference_name AS Preference_Name, s.setup_value AS Preference_Value
  FROM systemsetup s JOIN sys_param p ON p.setup_name = s.setup_name;
-- Date format dd/mm/yyyy (0) with 12 hours (0); rows per page; real-time rows; refresh in seconds.
INSERT IGNORE INTO systemsetup (setup_name, setup_value) VALUES
  ('Dateformat', '0 0'), ('Num_Row', '5'), ('Num_RealTime_Row', '5'), ('AutoRefresh', '2');

-- Terminals, their device commands and the command queue
-- Terminals (terminal.aspx). TimeZone holds a value of clsGridIndex.GetTimeZoneDataTable; GMT is
-- the same zone under the name clsFuncs.GetGMTBySerialNo reads; LastActivity is the last time the
-- terminal fetched its commands (within 5 minutes: online).
CREATE TABLE terminal (
  SerialNumber VARCHAR(50) NOT NULL PRIMARY KEY,
  DeviceName VARCHAR(100) NOT NULL DEFAULT '',
  DeviceType VARCHAR(50) NOT NULL DEFAULT '',
  DeviceType_RecordID INT NULL,
  TERMINALMODEL VARCHAR(50) NOT NULL DEFAULT '',
  Sensor VARCHAR(50) NOT NULL DEFAULT '',
  TransactionTime INT NOT NULL DEFAULT 0,
  Status VARCHAR(20) NOT NULL DEFAULT '',
  Alias VARCHAR(100) NOT NULL DEFAULT '',
  City VARCHAR(60) NOT NULL DEFAULT '',
  State VARCHAR(60) NOT NULL DEFAULT '',
  Country VARCHAR(5) NOT NULL DEFAULT '',
  TimeZone VARCHAR(10) NOT NULL DEFAULT '+8',
  GMT VARCHAR(10) AS (TimeZone) VIRTUAL,
  CommType VARCHAR(10) NOT NULL DEFAULT 'TCP',
  VerifyType VARCHAR(20) NOT NULL DEFAULT '',
  DownloadAllUserInfo INT NOT NULL DEFAULT 0,
  Position_X VARCHAR(20) NOT NULL DEFAULT '',
  Position_Y VARCHAR(20) NOT NULL DEFAULT '',
  IP VARCHAR(40) NOT NULL DEFAULT '',
  LastActivity DATETIME NULL
);
CREATE TABLE terminal_Type (DeviceType_RecordID INT NOT NULL PRIMARY KEY, TypeName VARCHAR(50) NOT NULL);
CREATE TABLE CountryCode (CountryCode VARCHAR(5) NOT NULL PRIMARY KEY, CountryName VARCHAR(60) NOT NULL);
CREATE TABLE TimeZone (Time_ID VARCHAR(10) NOT NULL PRIMARY KEY, TimeZoneName VARCHAR(60) NOT NULL);
INSERT INTO terminal_Type VALUES (1, 'Fingerprint'), (2, 'Face');
INSERT INTO CountryCode VALUES ('MY', 'Malaysia'), ('SG', 'Singapore');
INSERT INTO TimeZone VALUES ('+7', 'UTC +7:00'), ('+8', 'UTC +8:00'), ('+9', 'UTC +9:00');
INSERT INTO terminal (SerialNumber, DeviceName, DeviceType, DeviceType_RecordID, TERMINALMODEL, Sensor, Status, Alias,
    City, State, Country, TimeZone, CommType, VerifyType, Position_X, Position_Y, IP, LastActivity) VALUES
  ('AC1001', 'Front Door', 'Fingerprint', 1, 'TA200', 'FP', 'Active', 'Lobby', 'Kuala Lumpur', 'WP', 'MY', '+8', 'TCP', 'FP/PW', '1', '1', '192.168.1.201', NOW()),
  ('AC1002', 'Back Door', 'Fingerprint', 1, 'TA200', 'FP', 'Active', 'Store', 'Kuala Lumpur', 'WP', 'MY', '+7', 'TCP', 'FP', '2', '1', '192.168.1.202', '2024-01-05 08:00:00'),
  ('GV1003', 'Face Gate', 'Face', 2, 'AL-GVR10', 'Face', 'Active', 'Gate', 'Singapore', 'SG', 'SG', '+8', 'ADMS', 'Face', '3', '1', '192.168.1.203', '2024-02-01 09:00:00'),
  ('AC1004', 'Office', 'Fingerprint', 1, 'TA200', 'FP', 'Active', 'HR', 'Penang', 'PG', 'MY', '+9', 'TCP', 'FP', '4', '1', '192.168.1.204', NULL),
  ('AC1005', 'Warehouse', 'Fingerprint', 1, 'TA300', 'FP', 'Active', 'Dock', 'Johor Bahru', 'JH', 'MY', '+8', 'ADMS', 'FP/Card', '5', '1', '192.168.1.205', NULL),
  ('AC1006', 'Canteen', 'Fingerprint', 1, 'TA300', 'FP', 'Active', 'Food', 'Kuala Lumpur', 'WP', 'MY', '+8', 'TCP', 'Card', '6', '1', '192.168.1.206', NULL),
  ('AC1007', 'Car Park', 'Fingerprint', 1, 'TA300', 'FP', 'Inactive', 'Parking', 'Kuala Lumpur', 'WP', 'MY', '+8', 'TCP', 'Card', '7', '1', '192.168.1.207', NULL),
  ('DL1008', 'Old Door 1', 'Fingerprint', 1, 'TA100', 'FP', 'Inactive', 'Old 1', 'Ipoh', 'PK', 'MY', '+8', 'TCP', 'FP', '8', '1', '192.168.1.208', NULL),
  ('DL1009', 'Old Door 2', 'Fingerprint', 1, 'TA100', 'FP', 'Inactive', 'Old 2', 'Ipoh', 'PK', 'MY', '+8', 'TCP', 'FP', '9', '1', '192.168.1.209', NULL),
  ('US1010', 'Reception', 'Fingerprint', 1, 'TA100', 'FP', 'Active', 'Front', 'Kuala Lumpur', 'WP', 'MY', '+8', 'USB', 'FP', '10', '1', '', NULL);

-- The server's copies of the terminals' users and templates (read by position: user_info's
-- first six columns are id, name, privilege, card, password, enable).
CREATE TABLE user_info (
  UserID INT NOT NULL,
  Name VARCHAR(50) NOT NULL DEFAULT '',
  Privilege INT NOT NULL DEFAULT 0,
  CardNo VARCHAR(20) NOT NULL DEFAULT '',
  Password VARCHAR(20) NOT NULL DEFAULT '',
  Enable INT NOT NULL DEFAULT 1,
  SerialNum VARCHAR(50) NOT NULL,
  PRIMARY KEY (SerialNum, UserID)
);
CREATE TABLE fp_template (
  SerialNumber VARCHAR(50) NOT NULL,
  RecordID INT NOT NULL,
  FingerIndex INT NOT NULL,
  Template TEXT NOT NULL,
  Valid INT NOT NULL DEFAULT 1,
  PRIMARY KEY (SerialNumber, RecordID, FingerIndex)
);
CREATE TABLE bio_photo_data_algvr10 (
  SerialNumber VARCHAR(50) NOT NULL,
  UserID INT NOT NULL,
  iFaceIndex INT NOT NULL,
  TemplateData TEXT NOT NULL,
  Valid INT NOT NULL DEFAULT 1,
  PRIMARY KEY (SerialNumber, UserID, iFaceIndex)
);
INSERT INTO user_info VALUES
  (1001, 'Ann Lee', 0, '4001234567', '1234', 1, 'AC1001'),
  (1002, 'Ben Tan', 14, '0012345', '', 1, 'AC1001'),
  (2001, 'Dan Ong', 0, '0022222', '', 1, 'AC1002'),
  (3001, 'Cara Lim', 0, '0033333', '777', 1, 'GV1003');
INSERT INTO fp_template VALUES
  ('AC1001', 1001, 0, 'U0ZQVDEwMDEtRklOR0VSLTA=', 1),
  ('AC1001', 1001, 1, 'U0ZQVDEwMDEtRklOR0VSLTE=', 1),
  ('AC1001', 1002, 6, 'U0ZQVDEwMDItRklOR0VSLTY=', 0),
  ('AC1002', 2001, 0, 'U0ZQVDIwMDEtRklOR0VSLTA=', 1);
INSERT INTO bio_photo_data_algvr10 VALUES ('GV1003', 3001, 50, 'RkFDRTMwMDEtNTA=', 1);

-- The command queue (clsGlobal.mySQLDBTableTerminalQueue, written by fingertec.fenlenix) and the
-- catalogue of commands (clsGlobal.mySQLDBTableTerminalCommand; ACP = 1: listed on the queue page).
-- Status and SentStatus: 0 pending, 1 completed. CreationDate is the queue page's default order.
CREATE TABLE terminal_command (
  TerminalCommand VARCHAR(20) NOT NULL PRIMARY KEY,
  Description VARCHAR(100) NOT NULL,
  ACP TINYINT NOT NULL DEFAULT 1
);
CREATE TABLE terminal_queue (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TerminalCommand VARCHAR(20) NOT NULL,
  TerminalCommandDescription TEXT NOT NULL,
  TerminalSerialNo VARCHAR(50) NOT NULL,
  CreatedDateTime DATETIME NOT NULL,
  CreationDate DATETIME AS (CreatedDateTime) VIRTUAL,
  ExecutedDateTime DATETIME NULL,
  SentStatus TINYINT NOT NULL DEFAULT 0,
  ErrMsg VARCHAR(255) NULL,
  Status TINYINT NOT NULL DEFAULT 0,
  KEY (TerminalSerialNo)
);
INSERT INTO terminal_command VALUES
  ('SET_TIME', 'Set the time zone and clock', 1), ('REBOOT', 'Reboot', 1), ('RELOAD', 'Reload the settings', 1),
  ('TRIGGER', 'Contact the server now', 1), ('INFO', 'Send the terminal information', 1),
  ('CLEAR_LOG', 'Clear the attendance log', 1), ('CLEAR_DATA', 'Clear all data', 1),
  ('CHECK', 'Send all users, templates and logs again', 1), ('SET_USER', 'Add or update a user', 1),
  ('SET_FP', 'Add or update a fingerprint template', 1), ('DEL_USER', 'Delete a user', 1),
  ('UPGRADE', 'Upgrade the firmware', 0);
INSERT INTO terminal_queue (TerminalCommand, TerminalCommandDescription, TerminalSerialNo, CreatedDateTime, ExecutedDateTime, SentStatus, ErrMsg, Status) VALUES
  ('INFO', 'Info', 'AC1001', '2026-01-10 09:00:00', NULL, 0, NULL, 0),
  ('CHECK', 'GetAttLog ALL PIN=ALL', 'AC1006', '2026-01-10 09:05:00', NULL, 0, NULL, 0),
  ('REBOOT', 'Reboot', 'GV1003', '2026-01-10 09:10:00', NULL, 0, NULL, 0),
  ('SET_USER', 'SetUser PIN=1001\tName=Ann Lee\tPri=0\tPasswd=1234\tCard=4001234567\tGrp=1', 'AC1001', '2026-01-05 08:00:00', '2026-01-05 08:00:30', 1, 'SetUser SUCCESS.', 1),
  ('SET_FP', 'SetFP PIN=1001\tFID=0\tSize=24\tValid=1\tTMP=U0ZQVDEwMDEtRklOR0VSLTA=', 'AC1001', '2026-01-05 08:01:00', '2026-01-05 08:01:30', 1, 'OK', 1),
  ('INFO', 'Info', 'GV1003', '2026-01-06 10:00:00', '2026-01-06 10:00:20', 1, 'OK', 1),
  ('RELOAD', 'ReloadOptions', 'AC1001', '2026-01-07 11:00:00', '2026-01-07 11:00:15', 1, 'OK', 1),
  ('CHECK', 'GetAttLog ALL PIN=ALL', 'GV1003', '2026-01-08 12:00:00', '2026-01-08 12:02:00', 1, 'OK', 1),
  ('CLEAR_LOG', 'ClearLog', 'AC1006', '2026-01-09 13:00:00', '2026-01-09 13:00:10', 1, 'OK', 1),
  ('TRIGGER', 'Trigger', 'AC1006', '2026-01-09 14:00:00', '2026-01-09 14:00:05', 1, 'OK', 1),
  ('UPGRADE', 'Upgrade firmware 6.60', 'AC1001', '2026-01-09 15:00:00', '2026-01-09 15:10:00', 1, 'OK', 1);

-- Page sizes of the terminal and queue pages, the queue page's date format, and the language of
-- each (a culture name that clsCommon.GetCulture knows; "Arabic" would turn the pages right to left).
INSERT IGNORE INTO systemsetup (setup_name, setup_value) VALUES
  ('GridPagingTotalRecord', '5'), ('modulepagerecord', '5'), ('_dbDateFormat', 'yyyy-MM-dd HH:mm:ss'),
  ('Language', 'English-US'), ('Lang', 'English-US');

-- Employees as device users, and uploading users and fingerprint templates to terminals
-- employee.aspx's employees (EMPDNHU88) are the device users, user_info, with the further columns
-- the page shows; EMPDNHE88 is the row key. Name, password and user id carry each name the page
-- reads or writes them by. Departments: EMPDNHU23.
ALTER TABLE user_info
  ADD RecordID INT NOT NULL AUTO_INCREMENT UNIQUE,
  ADD WorkCode VARCHAR(20) NOT NULL DEFAULT '0',
  ADD BankNo INT NOT NULL DEFAULT 0,
  ADD DeptID VARCHAR(20) NOT NULL DEFAULT 'GEN',
  ADD AccessDate DATE NULL, ADD NotifyTime TIME NULL, ADD InTime TIME NULL, ADD EndTime TIME NULL;
CREATE TABLE EMPDNHU23 (
  EMP_DepID VARCHAR(20) NOT NULL PRIMARY KEY,
  EMP_DepName VARCHAR(100) NOT NULL DEFAULT ''
);
INSERT INTO EMPDNHU23 VALUES ('GEN', 'General'), ('HR', 'Human Resources'), ('OPS', 'Operations');
CREATE VIEW EMPDNHU88 AS SELECT RecordID AS EMPDNHE88, UserID AS EMP_EmplntFile, UserID AS EMP_LocID,
  Name AS EMP_DescFile, Name AS reader_label, SerialNum AS pin2, Password AS EMP_StatFile, Password AS EMP_Stat,
  WorkCode AS EMP_FlagFile, Privilege AS EMP_Flag, BankNo AS EMP_BankNoFile, DeptID AS EMP_DepID,
  AccessDate AS EMP_InDate, NotifyTime AS EMP_NotifyTime, InTime AS EMP_InTime, EndTime AS EMP_EndTime,
  RecordID AS `no`, Name AS name, WorkCode AS card_number, Password AS password, Privilege AS privilege,
  BankNo AS userID
  FROM user_info;
-- Their templates: hr_emp_fp (fp_template) and, for AL-GVR10 terminals, hr_emp_alg
-- (bio_photo_data_algvr10); the terminals to transfer to (hr_employee, emp_ip the last activity).
CREATE VIEW hr_emp_fp AS SELECT Template AS template, FingerIndex AS backup_number, Valid AS flag_valid,
  1 AS emp_isdevice, SerialNumber AS pin2, RecordID AS emp_id FROM fp_template;
CREATE VIEW hr_emp_alg AS SELECT TemplateData AS template, iFaceIndex AS fingerno, iFaceIndex AS finger_index,
  Valid AS flag_valid, 1 AS emp_isdevice, SerialNumber AS pin2, UserID AS tag_id, UserID AS emp_id
  FROM bio_photo_data_algvr10;
CREATE VIEW hr_employee AS SELECT SerialNumber AS pin2, DeviceName AS emp_desc, LastActivity AS emp_ip,
  1 AS emp_isdevice FROM terminal WHERE CommType IN ('TCP', 'ADMS');
-- uploaduser.aspx: the terminals (tdevice) and the users each already holds (tuserinfo).
CREATE VIEW tdevice AS SELECT SerialNumber AS Devsn, DeviceName AS Devname FROM terminal
  WHERE CommType IN ('TCP', 'ADMS');
CREATE VIEW tuserinfo AS SELECT UserID AS Badgenumber, SerialNum AS devsn FROM user_info;
-- upload_template.aspx reads its own `user` (fingerprint users), while the account pages' `user`
-- is the view over staff: its connection FenleNixDbString points at database fptemplate (made by
-- start.sh), which holds the terminals (iclock, terminal) and `user`: one row per stored template,
-- compressed as the page uncompresses it (AlgVersion 10: AL-GVR10 terminals); EmployeeId is the
-- device user's row, none when the terminal holds no such user. Its upload (IclockingDbString)
-- queues in database fenlenix.
CREATE VIEW fptemplate.terminal AS SELECT SerialNumber, TERMINALMODEL FROM terminal;
CREATE VIEW fptemplate.iclock AS SELECT SerialNumber, Alias, 1 AS ALgVrfmtOne, LastActivity FROM terminal
  WHERE CommType IN ('TCP', 'ADMS');
CREATE VIEW fptemplate.`user` AS
  SELECT f.RecordID AS UserId, f.RecordID AS UserIDNum, u.RecordID AS EmployeeId, u.Name, f.SerialNumber,
    f.FingerIndex AS FingerID, f.Valid, 9 AS AlgVersion, COMPRESS(f.Template) AS Template9, NULL AS Template10
  FROM fp_template f LEFT JOIN user_info u ON u.SerialNum = f.SerialNumber AND u.UserID = f.RecordID
  UNION ALL
  SELECT b.UserID, b.UserID, u.RecordID, u.Name, b.SerialNumber, b.iFaceIndex, b.Valid, 10, NULL, COMPRESS(b.TemplateData)
  FROM bio_photo_data_algvr10 b LEFT JOIN user_info u ON u.SerialNum = b.SerialNumber AND u.UserID = b.UserID;
-- Seed: employees of the Canteen terminal with their templates, a terminal to send to, and a
-- template whose user the AL-GVR10 terminal no longer holds.
INSERT INTO terminal (SerialNumber, DeviceName, DeviceType, DeviceType_RecordID, TERMINALMODEL, Sensor, Status, Alias,
    City, State, Country, TimeZone, CommType, VerifyType, Position_X, Position_Y, IP, LastActivity) VALUES
  ('AC1011', 'Training Room', 'Fingerprint', 1, 'TA300', 'FP', 'Active', 'Training', 'Kuala Lumpur', 'WP', 'MY', '+8', 'TCP', 'FP', '11', '1', '192.168.1.211', NULL);
INSERT INTO user_info (UserID, Name, Privilege, CardNo, Password, Enable, SerialNum, WorkCode, BankNo, DeptID,
    AccessDate, NotifyTime, InTime, EndTime) VALUES
  (6001, 'Eva Wong', 1, '0060001', '6001', 1, 'AC1006', '101', 1, 'HR', '2026-01-15', '08:30:00', '08:00:00', '18:00:00'),
  (6002, 'Farid Ali', 2, '0060002', '', 1, 'AC1006', '102', 2, 'OPS', '2026-01-16', '08:30:00', '08:00:00', '17:00:00'),
  (6003, 'Gina Koh', 14, '0060003', '63', 1, 'AC1006', '103', 3, 'HR', '2026-01-17', '09:30:00', '09:00:00', '18:00:00'),
  (6004, 'Hui Min', 15, '0060004', '64', 1, 'AC1006', '104', 4, 'OPS', '2026-01-18', '07:30:00', '07:00:00', '16:00:00'),
  (6005, 'Ivan Raj', 1, '0060005', '', 1, 'AC1006', '105', 5, 'GEN', '2026-01-19', '08:30:00', '08:00:00', '18:00:00'),
  (6006, 'Joe Lim', 1, '0060006', '66', 1, 'AC1006', '106', 6, 'GEN', '2026-01-20', '08:30:00', '08:00:00', '18:00:00'),
  (6007, 'Kim Tan', 1, '0060007', '67', 1, 'AC1006', '107', 7, 'GEN', '2026-01-21', '08:30:00', '08:00:00', '18:00:00');
INSERT INTO fp_template VALUES
  ('AC1006', 6001, 0, 'RVZBNjAwMS1GSU5HRVItMA==', 1),
  ('AC1006', 6001, 3, 'RVZBNjAwMS1GSU5HRVItMw==', 0),
  ('AC1006', 6003, 1, 'R0lOQTYwMDMtRklOR0VSLTE=', 1);
INSERT INTO bio_photo_data_algvr10 VALUES ('GV1003', 3002, 0, 'RlAzMDAyLUZJTkdFUi0w', 1);
-- employee.aspx's rows per page (the rows-per-page setting) and date pattern.
INSERT IGNORE INTO systemsetup (setup_name, setup_value) VALUES ('PageSize', '5'), ('DF', 'yyyy-MM-dd');
-- Real-time monitors
-- Punches (realtransaction.aspx's transaction, realemployee.aspx's agent_transaction) and
-- employees (employee, agent_info) are views over tbltimetran and employees; each punch keeps the
-- serial number of the terminal it was made on, and Clear Log (fingertec.fenlenix.db_delete_log)
-- deletes through view transaction. Company, department and the other details of an employee are
-- in employee_detail; realemployee.aspx shows the employees of company GroupName.
ALTER TABLE tbltimetran ADD SerialNumber VARCHAR(50) NOT NULL DEFAULT '', ADD KEY (SerialNumber);
UPDATE tbltimetran SET SerialNumber = IF(door_no IN ('1', '2'), 'AC1001', 'GV1003');
CREATE TABLE department (
  deptid INT NOT NULL PRIMARY KEY,
  deptname VARCHAR(100) NOT NULL
);
CREATE TABLE employee_detail (
  emp_code VARCHAR(20) NOT NULL PRIMARY KEY,
  badgenumber VARCHAR(20) NOT NULL DEFAULT '',
  deptid INT NULL,
  designation VARCHAR(50) NOT NULL DEFAULT '',
  epic_no VARCHAR(20) NOT NULL DEFAULT '',
  supervisor VARCHAR(100) NOT NULL DEFAULT '',
  company VARCHAR(100) NOT NULL DEFAULT ''
);
INSERT INTO department VALUES (1, 'Finance'), (2, 'Operations'), (3, 'IT'), (4, 'Sales');
INSERT INTO employee_detail VALUES
  ('E1001', '0001001', 1, 'Clerk', 'KLA1234567', 'Dina Rahman', 'Head Office'),
  ('E1002', '0001002', 2, 'Technician', 'KLB7654321', 'Dina Rahman', 'Head Office'),
  ('E1003', '0001003', 3, 'Engineer', 'KLC1122334', 'Bala Kumar', 'Head Office'),
  ('E2001', '0002001', 4, 'Manager', 'PGA9988776', '', 'Branch Office');
CREATE VIEW `transaction` AS SELECT id, emp_id AS userid, emp_id AS empid,
  CASE change_status WHEN 0 THEN 'IN' WHEN 1 THEN 'OUT' END AS inoutchinese, time_from AS `date`,
  '' AS verifytypechinese, SerialNumber AS iclockssn FROM tbltimetran;
CREATE VIEW employee AS SELECT e.emp_code AS empid, d.badgenumber, e.emp_name AS name, d.deptid
  FROM employees e LEFT JOIN employee_detail d ON d.emp_code = e.emp_code;
CREATE VIEW agent_transaction AS SELECT emp_id AS agent_sn, time_from AS transaction_time,
  CASE change_status WHEN 0 THEN 'IN' WHEN 1 THEN 'OUT' END AS next_status_id FROM tbltimetran;
CREATE VIEW agent_info AS SELECT e.emp_code AS sn, e.emp_name AS agent_name, p.deptname AS department,
  d.designation, d.epic_no, d.supervisor, '' AS photo_path, d.company
  FROM employees e LEFT JOIN employee_detail d ON d.emp_code = e.emp_code LEFT JOIN department p ON p.deptid = d.deptid;
-- The terminals of realtransaction.aspx's list, and realcommand.aspx's command queue: the status
-- as the page compares it ('Completed' or 'Pending'), the queued time and the terminal's name.
CREATE VIEW machines AS SELECT SerialNumber AS SERNUM, Alias AS ALIAS FROM terminal;
CREATE VIEW terminal_queue_status AS SELECT q.ID, q.TerminalCommand, q.TerminalCommandDescription,
  IF(q.Status = 1, 'Completed', 'Pending') AS Executed, DATE_FORMAT(q.CreatedDateTime, '%Y-%m-%d %H:%i:%s') AS Queued,
  q.ExecutedDateTime, t.DeviceName, q.TerminalSerialNo
  FROM terminal_queue q LEFT JOIN terminal t ON t.SerialNumber = q.TerminalSerialNo;
-- Refresh in seconds and rows shown (joined to AutoRefresh and RealTimeRows), date formats,
-- languages, the company shown, and SerialNo_IN, which shows the serial-number lists.
INSERT IGNORE INTO systemsetup (setup_name, setup_value) VALUES
  ('setrefreshtime', '2'), ('BrowserRefreshTime', '2'), ('recordlimit', '5'),
  ('userdatetimeformat', 'yyyy-MM-dd HH:mm:ss'), ('DefaultDateMask', 'yyyy-MM-dd HH:mm:ss'),
  ('cboLanguage', 'English-US'), ('DefaultLanguage', 'English-US'), ('GroupName', 'Head Office'), ('SerialNo_IN', '1');
INSERT IGNORE INTO sys_param (setup_name, preference_name) VALUES ('recordlimit', 'RealTimeRows');
-- A punch on terminal AC1006 last month, and a command text too short to decode.
INSERT INTO tbltimetran (emp_id, time_from, change_status, device_location, door_no, SerialNumber) VALUES
  ('E1002', TIMESTAMP(DATE_FORMAT(CURDATE(), '%Y-%m-01')) - INTERVAL 1 MONTH + INTERVAL 8 HOUR, 0, 'Canteen', '5', 'AC1006');
INSERT INTO terminal_queue (TerminalCommand, TerminalCommandDescription, TerminalSerialNo, CreatedDateTime, SentStatus, Status) VALUES
  ('CHECK', 'GetAttLog ALL', 'US1010', '2026-01-11 08:00:00', 0, 0);

-- Multi-row edit of terminals, employees and admin accounts (editlist.aspx)
-- editlist saves the rows the list pages show, under its own names. terminal: `no` is the serial
-- number terminal.aspx hands over as the key (alias and timezone are Alias and TimeZone); the
-- serial stays the terminal's key, so a serial_number typed in is refused, as on terminal.aspx.
ALTER TABLE terminal ADD `no` VARCHAR(50) AS (SerialNumber) VIRTUAL,
  ADD serial_number VARCHAR(50) AS (SerialNumber) VIRTUAL;
-- employee: employee.aspx's rows, EMPDNHU88, which carries editlist's names too (card number: work
-- code; user ID: bank no); `employee` is realtransaction.aspx's view of the punches' employees.
-- admin: the accounts of admin.aspx, with an access level ('admin' or 'personnel') that starts as
-- the account's group (1: administrator); admin_privilege: editlist's own module rights.
ALTER TABLE staff ADD staff_privilege VARCHAR(20) NOT NULL DEFAULT (IF(staff_group_id = 1, 'admin', 'personnel'));
CREATE VIEW `admin` AS SELECT staff_id AS `no`, staff_username AS login, staff_name AS name,
  staff_password AS password, staff_phone AS telephone, staff_email AS email, staff_created AS date_issued,
  staff_privilege AS privilege, staff_remark AS remarks FROM staff;
CREATE TABLE admin_privilege (
  `module` VARCHAR(20) NOT NULL,
  userID INT NOT NULL,
  date_modified DATE NOT NULL,
  `view` TINYINT NOT NULL DEFAULT 0,
  `edit` TINYINT NOT NULL DEFAULT 0,
  `delete` TINYINT NOT NULL DEFAULT 0,
  PRIMARY KEY (userID, `module`)
);
-- admin's rows as editlist saves them with every box ticked.
INSERT INTO admin_privilege (`module`, userID, date_modified, `view`, `edit`, `delete`) VALUES
  ('tmc', 1, CURDATE(), 1, 1, 1), ('terminal', 1, CURDATE(), 1, 0, 0), ('company', 1, CURDATE(), 1, 1, 1),
  ('department', 1, CURDATE(), 1, 0, 1), ('branch', 1, CURDATE(), 1, 0, 0), ('employee', 1, CURDATE(), 1, 1, 1);
-- Seed: employees of the Canteen terminal for the edits.
INSERT INTO user_info (UserID, Name, Privilege, CardNo, Password, Enable, SerialNum, WorkCode, BankNo, DeptID, AccessDate) VALUES
  (7101, 'Lee Chan', 1, '0071001', '71', 1, 'AC1006', '201', 21, 'GEN', '2026-02-01'),
  (7102, 'Mia Tan', 14, '0071002', '', 1, 'AC1006', '202', 22, 'GEN', '2026-02-02');
