-- Schema and seed rows of database welberixaccess (restore.aspx, connection strings WS_Conn and
-- WSWelbeRix_Conn), loaded by start.sh into a newly created database.
SET NAMES utf8mb4;

-- The definition of each table that may be backed up: a backup file re-creates the table from it
-- before its rows, so each table below is created from its own row.
CREATE TABLE table_restore_query (
  table_name VARCHAR(64) NOT NULL PRIMARY KEY,
  table_query TEXT NOT NULL
);
INSERT INTO table_restore_query (table_name, table_query) VALUES
  ('table_restore_query', 'CREATE TABLE table_restore_query (table_name VARCHAR(64) NOT NULL PRIMARY KEY, table_query TEXT NOT NULL);'),
  ('att_log', 'CREATE TABLE att_log (att_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, pin VARCHAR(20) NOT NULL, scan_date DATETIME NOT NULL, verify_mode INT NOT NULL DEFAULT 1, io_mode INT NOT NULL DEFAULT 0, sn VARCHAR(40) NOT NULL DEFAULT '''');'),
  ('att_log2', 'CREATE TABLE att_log2 (att_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, pin VARCHAR(20) NOT NULL, scan_date DATETIME NOT NULL, verify_mode INT NOT NULL DEFAULT 1, io_mode INT NOT NULL DEFAULT 0, sn VARCHAR(40) NOT NULL DEFAULT '''');'),
  ('audit_trail_log', 'CREATE TABLE audit_trail_log (log_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, user_name VARCHAR(50) NOT NULL, log_date DATETIME NOT NULL, log_action VARCHAR(100) NOT NULL, remark VARCHAR(255) NULL);');
SET @q = (SELECT table_query FROM table_restore_query WHERE table_name = 'att_log'); EXECUTE IMMEDIATE @q;
SET @q = (SELECT table_query FROM table_restore_query WHERE table_name = 'att_log2'); EXECUTE IMMEDIATE @q;
SET @q = (SELECT table_query FROM table_restore_query WHERE table_name = 'audit_trail_log'); EXECUTE IMMEDIATE @q;

-- Attendance scans, the old scans and the audit trail, of several dates.
INSERT INTO att_log (pin, scan_date, verify_mode, io_mode, sn) VALUES
  ('1001', '2024-11-04 08:01:12', 1, 0, 'TERM-0001'), ('1001', '2024-11-04 17:32:40', 1, 1, 'TERM-0001'),
  ('1002', '2025-02-17 08:15:03', 1, 0, 'TERM-0001'), ('1002', '2025-02-17 18:02:55', 1, 1, 'TERM-0002'),
  ('1003', '2025-06-30 07:58:21', 15, 0, 'TERM-0002'), ('1003', '2025-06-30 16:45:09', 15, 1, 'TERM-0002');
INSERT INTO att_log2 (pin, scan_date, verify_mode, io_mode, sn) VALUES
  ('1001', '2023-03-01 08:00:00', 1, 0, 'TERM-0001'), ('1002', '2023-09-12 08:10:30', 1, 0, 'TERM-0001'),
  ('1003', '2024-01-22 17:20:45', 1, 1, 'TERM-0002');
INSERT INTO audit_trail_log (user_name, log_date, log_action, remark) VALUES
  ('admin', '2024-12-01 09:00:00', 'Sign in', NULL),
  ('admin', '2025-01-15 10:30:00', 'Edit employee', 'Name changed to O''Brien'),
  ('admin', '2025-05-20 14:45:10', 'Backup', 'Tables: att_log, att_log2');
