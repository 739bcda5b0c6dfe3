namespace Fenlenix
{
    public partial class User2
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder Head;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlImage img_banner;

        protected global::System.Web.UI.WebControls.Label lblWelcome;

        protected global::System.Web.UI.WebControls.Label lblUsername;

        protected global::System.Web.UI.WebControls.HyperLink lnkHome;

        protected global::System.Web.UI.WebControls.HyperLink lnkAccountInfo;

        protected global::System.Web.UI.WebControls.HyperLink lnkChangePass;

        protected global::System.Web.UI.WebControls.HyperLink lnkLogout;

        protected global::System.Web.UI.WebControls.DropDownList Language;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell tb_menu;

        protected global::System.Web.UI.WebControls.TreeView TreeView1;

        protected global::System.Web.UI.WebControls.TreeView TreeView3;

        protected global::System.Web.UI.WebControls.TreeView TreeView4;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;

        protected global::System.Web.UI.HtmlControls.HtmlImage img_leftline;

        protected global::System.Web.UI.HtmlControls.HtmlImage img_rightline;
    }
}
