// The program's own device library. Terminals fetch their commands from the command queue
// (clsGlobal.mySQLDBTableTerminalQueue): each command method queues one command for the terminal
// with that serial number and returns whether the terminal is known. The db_delete_* methods
// remove the server's stored copies of a terminal's data. Every method opens the connection it is
// given when it is closed and leaves it as it found it.
using System;
using System.Data;
using MySql.Data.MySqlClient;
using Fenlenix;

namespace fingertec
{
    public static class fenlenix
    {
        /// <summary>The id of the queue row the last command inserted; 0 when none.</summary>
        public static long return_recordid;

        public static bool check_terminal_time(MySqlConnection conn, string serialNumber)
        {
            return Queue(conn, serialNumber, "SET_TIME", "SetOption TimeZone=", true);
        }

        public static bool reboot_terminal(MySqlConnection conn, string serialNumber)
        {
            return Queue(conn, serialNumber, "REBOOT", "Reboot");
        }

        public static bool reload_terminal_setting(MySqlConnection conn, string serialNumber)
        {
            return Queue(conn, serialNumber, "RELOAD", "ReloadOptions");
        }

        public static bool trigger_terminal(MySqlConnection conn, string serialNumber)
        {
            return Queue(conn, serialNumber, "TRIGGER", "Trigger");
        }

        public static bool check_terminal_info(MySqlConnection conn, string serialNumber)
        {
            return Queue(conn, serialNumber, "INFO", "Info");
        }

        public static bool clear_terminal_log(MySqlConnection conn, string serialNumber)
        {
            return Queue(conn, serialNumber, "CLEAR_LOG", "ClearLog");
        }

        public static bool clear_terminal_all(MySqlConnection conn, string serialNumber)
        {
            return Queue(conn, serialNumber, "CLEAR_DATA", "ClearData");
        }

        /// <summary>Asks the terminal to send all its users, templates and logs again.</summary>
        public static bool check_terminal_log_user(MySqlConnection conn, string serialNumber)
        {
            return Queue(conn, serialNumber, "CHECK", "GetAttLog ALL PIN=ALL");
        }

        public static bool upload_user_one(MySqlConnection conn, string serialNumber, int userId, string name, int privilege, string password, long cardNo, int group, string flag)
        {
            return Queue(conn, serialNumber, "SET_USER", "SetUser PIN=" + userId + "\tName=" + name + "\tPri=" + privilege
                + "\tPasswd=" + password + "\tCard=" + cardNo + "\tGrp=" + group);
        }

        public static bool upload_fptemplate_one(MySqlConnection conn, string serialNumber, int userId, string template, int fingerId, int valid)
        {
            return Queue(conn, serialNumber, "SET_FP", "SetFP PIN=" + userId + "\tFID=" + fingerId + "\tSize=" + template.Length
                + "\tValid=" + valid + "\tTMP=" + template);
        }

        public static bool delete_user_one(MySqlConnection conn, string serialNumber, int userId)
        {
            return Queue(conn, serialNumber, "DEL_USER", "DelUser PIN=" + userId);
        }

        public static bool db_delete_fptemplate(MySqlConnection conn, string serialNumber)
        {
            return Execute(conn, serialNumber, "DELETE FROM fp_template WHERE SerialNumber = @serial; DELETE FROM bio_photo_data_algvr10 WHERE SerialNumber = @serial") >= 0;
        }

        public static bool db_delete_user(MySqlConnection conn, string serialNumber)
        {
            return Execute(conn, serialNumber, "DELETE FROM user_info WHERE SerialNum = @serial") >= 0;
        }

        /// <summary>Removes the terminal's attendance log (the punches realtransaction.aspx lists).</summary>
        public static bool db_delete_log(MySqlConnection conn, string serialNumber)
        {
            return Execute(conn, serialNumber, "DELETE FROM transaction WHERE iclockssn = @serial") >= 0;
        }

        /// <summary>Queues one pending command for a known terminal; withZone appends its time zone to the text.</summary>
        static bool Queue(MySqlConnection conn, string serialNumber, string command, string text, bool withZone = false)
        {
            MySqlCommand cmd = new MySqlCommand();
            cmd.Parameters.AddWithValue("@command", command);
            cmd.Parameters.AddWithValue("@text", text);
            cmd.Parameters.AddWithValue("@zone", withZone);
            int rows = Execute(conn, serialNumber, "INSERT INTO " + clsGlobal.mySQLDBTableTerminalQueue
                + " (TerminalCommand, TerminalCommandDescription, TerminalSerialNo, CreatedDateTime, SentStatus, Status)"
                + " SELECT @command, CONCAT(@text, IF(@zone, IFNULL(TimeZone, ''), '')), SerialNumber, NOW(), 0, 0 FROM terminal WHERE SerialNumber = @serial", cmd);
            if (rows > 0)
            {
                return_recordid = cmd.LastInsertedId;
            }
            return rows > 0;
        }

        /// <summary>Runs the statement for one serial number; the rows it changed, or -1 on an error.</summary>
        static int Execute(MySqlConnection conn, string serialNumber, string sql, MySqlCommand cmd = null)
        {
            bool closed = conn.State != ConnectionState.Open;
            try
            {
                if (closed)
                {
                    conn.Open();
                }
                cmd = cmd ?? new MySqlCommand();
                cmd.Connection = conn;
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@serial", serialNumber);
                return cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return -1;
            }
            finally
            {
                if (closed)
                {
                    conn.Close();
                }
            }
        }
    }
}
