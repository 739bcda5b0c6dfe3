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
