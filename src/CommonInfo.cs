namespace CommonInfo
{
    /// <summary>
    /// Names of the session and view-state entries realcommand.aspx reads and writes: the keys
    /// login sets, and the systemsetup rows login copies into the session.
    /// </summary>
    public class CommonInfo
    {
        public const string EasyTimePro_UserID = "UserID";
        public const string EasyTimePro_CurrentPage = "MyPage";
        public const string EasyTimePro_Culture = "Culture";
        public const string EasyTimePro_CultureInfo = "DefaultLanguage";
        public const string EasyTimePro_ControlDIR = "ControlDIR";
        public const string EasyTimePro_ControlAlign_Left = "ControlAlign_Left";
        public const string EasyTimePro_ControlAlign_Right = "ControlAlign_Right";
        public const string EasyTimePro_SerialNo = "SerialNo_IN";
        public const string EasyTimePro_RealTime_Interval = "AutoRefresh";
        public const string EasyTimePro_RealTime_RecordLimit = "Num_RealTime_Row";
        public const string EasyTimePro_DateFormat = "_dbDateFormat";
    }
}
