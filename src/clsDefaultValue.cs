/*
 * Keeps table and column names as constants, nested by table, so queries spell each name in one
 * place. The SP_COMMAND_* names are the queue columns the command library fills, which are read
 * back by terminal serial number.
 */
namespace Fenlenix
{
    /// <summary>
    /// Tables and columns of realcommand.aspx: the terminals (terminal.aspx) and the command queue
    /// that fingertec.fenlenix writes, read through view terminal_queue_status.
    /// </summary>
    public class clsDefaultValue
    {
        public const string SP_COMMAND_CODE = "TerminalCommand";
        public const string SP_COMMAND_DESCRIPTION = "TerminalCommandDescription";
        public const string SP_COMMAND_EXECUTED = "Executed";
        public const string SP_COMMAND_QUEUED = "Queued";
        public const string SP_COMMAND_READ = "ExecutedDateTime";
        public const string SP_COMMAND_TERMINAL_ID = "DeviceName";
        /// <summary>
        /// This follows TableFieldTerminalCommands.SERIAL_NO rather than repeating its text. The
        /// terminal table's serial column has a different name (SerialNumber), so a query that
        /// matches the two tables needs both constants.
        /// </summary>
        public const string SP_COMMAND_SERIAL_NO = TableFieldTerminalCommands.SERIAL_NO;

        public class TableFieldSites
        {
            public const string TABLE_NAME_SITES = "terminal";
            public const string SERIAL_NO = "SerialNumber";
        }

        public class TableFieldTerminalCommands
        {
            public const string TABLE_NAME_TERMINAL_COMMAND = "terminal_queue_status";
            public const string SERIAL_NO = "TerminalSerialNo";
        }

        public class TableFieldEmployee
        {
            public const string COMMAND_ID = "ID";
        }
    }
}
