namespace Fenlenix
{
    public partial class transaction
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleleft;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleright;
        protected global::System.Web.UI.WebControls.Label TRANS_SerialNo;
        protected global::ASB.AutoSuggestBox TextBox1;
        protected global::System.Web.UI.WebControls.Label TRANS_DateFrom;
        protected global::System.Web.UI.WebControls.TextBox TextBox3;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected global::System.Web.UI.WebControls.Label TRANS_DateTo;
        protected global::System.Web.UI.WebControls.TextBox TextBox4;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected global::System.Web.UI.WebControls.Button TRANS_BtnSearch;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.Button Export;
        protected global::System.Web.UI.WebControls.Label File;
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        protected global::System.Web.UI.WebControls.Button cmdConfirmExport;
        protected global::System.Web.UI.WebControls.Button cmdConfirmCancel;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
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
    }
}
