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
  ('PagingRecord', '10'), ('JC_DateFormat', 'yyyy-MM-dd'),
  ('PAGE_SIZE', '10'), ('DATE_FORMAT', 'yyyy-MM-dd HH:mm:ss');
