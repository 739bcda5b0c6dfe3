namespace Fenlenix
{
    public partial class systemlog
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleleft;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleright;
        protected global::System.Web.UI.WebControls.Label TRANS_SerialNo;
        protected global::ASB.AutoSuggestBox TextBox1;
        protected global::System.Web.UI.WebControls.Label TRANS_DateFrom;
        protected global::System.Web.UI.WebControls.TextBox TextBox3;
        protected global::AjaxControlToolkit.CalendarExtender TextBox3_CalendarExtender;
        protected global::System.Web.UI.WebControls.Label TRANS_DateTo;
        protected global::System.Web.UI.WebControls.TextBox TextBox4;
        protected global::AjaxControlToolkit.CalendarExtender TextBox4_CalendarExtender;
        protected global::System.Web.UI.WebControls.Button TRANS_BtnSearch;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.ImageButton cmdDelete;
        protected global::AjaxControlToolkit.ConfirmButtonExtender cmdDelete_ConfirmButtonExtender;
        protected global::System.Web.UI.WebControls.Image imgDirection;
        protected global::System.Web.UI.WebControls.Panel pnlPagerSetting;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.WebControls.Label lblCurrentShowing;
        protected global::System.Web.UI.WebControls.Label lblTotalPage;
        protected global::System.Web.UI.WebControls.Label lblCurrentPage;
        protected global::System.Web.UI.WebControls.DropDownList cboPageCount;
        protected global::System.Web.UI.WebControls.Button cmdFirst;
        protected global::System.Web.UI.WebControls.Button cmdPrevious;
        protected global::System.Web.UI.WebControls.Button cmdNext;
        protected global::System.Web.UI.WebControls.Button cmdLast;
        protected global::MessageBox.msgBox msgBox1;
    }
}
