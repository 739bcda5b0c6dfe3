/*
 * Holds the fixed strings realcommand.aspx joins into its page text and its SQL: page names,
 * separators that carry their own spacing, the select-list placeholder and SQL keywords. Both
 * login constants name the same page.
 */
namespace Fenlenix
{
    /// <summary>Pages, texts and SQL keywords realcommand.aspx builds its page and queries from.</summary>
    public class Language
    {
        public const string WEB_PAGE_APPLICATION_LOGIN = "login.aspx";
        public const string WEB_PAGE_REALTIME = "realcommand.aspx";
        public const string WEB_PAGE_CONNECTION = "login.aspx";
        public const string WEB_SEMICOLON = "; ";
        public const string WEB_COLON = ": ";
        public const string WEB_PLEASE_SELECT = "-- Please Select --";
        public const string WEB_BRACKET_OPEN = " (";
        public const string WEB_BRACKET_CLOSE = ")";
        public const string WEB_COMMA = ", ";
        public const string WEB_EQUAL_SIGN = " = ";
        /// <summary>
        /// The keywords carry their own spaces, so plain joining spaces them: SQL_COMMAND_SELECT +
        /// "ID" + SQL_COMMAND_FROM + "terminal" + SQL_COMMAND_ORDER_BY + "ID" + SQL_COMMAND_DESC
        /// gives "SELECT ID FROM terminal ORDER BY ID DESC".
        /// </summary>
        public const string SQL_COMMAND_SELECT = "SELECT ";
        public const string SQL_COMMAND_FROM = " FROM ";
        public const string SQL_COMMAND_WHERE = " WHERE ";
        public const string SQL_COMMAND_ORDER_BY = " ORDER BY ";
        public const string SQL_COMMAND_DESC = " DESC";
    }
}
