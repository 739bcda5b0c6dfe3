namespace Fenlenix
{
    public partial class terminal
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleleft;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleright;
        protected global::System.Web.UI.WebControls.Label TER_SerialNo;
        protected global::ASB.AutoSuggestBox TextBox1;
        protected global::System.Web.UI.WebControls.Label TER_DeviceName;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.Label TER_IPAddress;
        protected global::System.Web.UI.WebControls.TextBox TextBox3;
        protected global::System.Web.UI.WebControls.Button TER_BtnSearch;
        protected global::System.Web.UI.WebControls.Button cmdCheck;
        protected global::System.Web.UI.WebControls.Button cmdReload;
        protected global::System.Web.UI.WebControls.Button cmdRequest;
        protected global::System.Web.UI.WebControls.Button cmdReboot;
        protected global::System.Web.UI.WebControls.Button cmdGetInfo;
        protected global::System.Web.UI.WebControls.Button cmdClearLog;
        protected global::System.Web.UI.WebControls.Button cmdClearData;
        protected global::System.Web.UI.WebControls.Button cmdTransferData;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.ImageButton cmdEdit;
        protected global::System.Web.UI.WebControls.ImageButton cmdDelete;
        protected global::AjaxControlToolkit.ConfirmButtonExtender cmdDelete_ConfirmButtonExtender;
        protected global::System.Web.UI.WebControls.Image imgDirection;
        protected global::System.Web.UI.WebControls.Panel pnlPagerSetting;
        protected global::System.Web.UI.UpdatePanel UpdatePanel3;
        protected global::System.Web.UI.WebControls.Label lblCurrentShowing;
        protected global::System.Web.UI.WebControls.Label lblTotalPage;
        protected global::System.Web.UI.WebControls.Label lblCurrentPage;
        protected global::System.Web.UI.WebControls.DropDownList cboPageCount;
        protected global::System.Web.UI.WebControls.Button cmdFirst;
        protected global::System.Web.UI.WebControls.Button cmdPrevious;
        protected global::System.Web.UI.WebControls.Button cmdNext;
        protected global::System.Web.UI.WebControls.Button cmdLast;
        protected global::MessageBox.msgBox msgBox1;
        protected global::AjaxControlToolkit.ModalPopupExtender cmdTransferData_ModalPopupExtender;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
        protected global::System.Web.UI.WebControls.Panel pnlTransferTerminalData;
        protected global::System.Web.UI.WebControls.Label lblSelectDevice;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.ListBox ListBox1;
        protected global::System.Web.UI.WebControls.Button cmdOk;
        protected global::System.Web.UI.WebControls.Button cmdCancel;
    }
}
