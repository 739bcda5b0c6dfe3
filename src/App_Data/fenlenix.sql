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

-- Mail (forgot_password reads fenlenix_system): the SMTP stand-in that start.sh runs. The rows
-- carry the session names systemsetting.aspx reads and, in system_name, forgot_password's names.
ALTER TABLE systemsetup ADD system_name VARCHAR(100) NULL;
CREATE VIEW fenlenix_system AS SELECT system_name, setup_value FROM systemsetup WHERE system_name IS NOT NULL;
INSERT INTO systemsetup (setup_name, setup_value, system_name) VALUES
  ('SMTP', '127.0.0.1', 'SERVER_ADDRESS'), ('Port', '2525', 'SERVER_PORT'),
  ('Email_Address', 'fenlenix@localhost', 'USER_EMAIL'), ('Email_Password', '', 'USER_PASSWORD')
  ON DUPLICATE KEY UPDATE system_name = VALUES(system_name);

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
  ('Dateformat', '0 0'), ('Num_Row', '20'), ('Num_RealTime_Row', '5'), ('AutoRefresh', '2');
