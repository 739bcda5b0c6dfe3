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
  (5, 'Upload Template', 5), (6, 'Multi-row Edit', 6), (7, 'Transactions', 7), (8, 'System Log', 8),
  (9, 'Admin Accounts', 9), (10, 'New User Account', 10), (11, 'Profile', 11), (12, 'Change Password', 12),
  (13, 'System Settings', 13), (14, 'Backup and Restore', 14), (15, 'News', 15),
  (16, 'Real-time Transactions', 16), (17, 'Real-time Employee Status', 17), (18, 'Real-time Commands', 18),
  (19, 'Real-time System Log', 19);
INSERT INTO menuitem (menu_id, menu_link, link_to_role_id) VALUES
  (1, 'terminal.aspx', ',1,'), (2, 'terminalqueue.aspx', ',1,'), (3, 'employee.aspx', ',1,'),
  (4, 'uploaduser.aspx', ',1,'), (5, 'upload_template.aspx', ',1,'), (6, 'editlist.aspx', ',1,'),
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
