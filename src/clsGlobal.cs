namespace Fenlenix
{
    /// <summary>Names of the tables the command queue lives in (written by fingertec.fenlenix).</summary>
    public class clsGlobal
    {
        public const string mySQLDBTableTerminalQueue = "terminal_queue";
        public const string mySQLDBTableTerminalCommand = "terminal_command";
    }

    public class ConstAppYesNo
    {
        public const string APPYESNO_YES = "Y";
        public const string APPYESNO_NO = "N";
    }

    /// <summary>The pager buttons' moves, passed to LoadNewGridData.</summary>
    public class ConstGridPagingNavigator
    {
        public const string GRDPAGINGNAVIGATOR_FIRST = "First";
        public const string GRDPAGINGNAVIGATOR_PREVIOUS = "Previous";
        public const string GRDPAGINGNAVIGATOR_NEXT = "Next";
        public const string GRDPAGINGNAVIGATOR_LAST = "Last";
    }
}
