namespace Fenlenix
{
    public partial class home
    {
        protected System.Web.UI.ScriptManager ScriptManager1;

        protected System.Web.UI.HtmlControls.HtmlImage img_titleleft;

        protected System.Web.UI.WebControls.Label lblTitle;

        protected System.Web.UI.HtmlControls.HtmlImage img_titleright;

        protected System.Web.UI.WebControls.Button cmdUpdateNews;

        protected System.Web.UI.WebControls.Panel rssPanel;

        protected System.Web.UI.WebControls.GridView grdView;

        protected MessageBox.msgBox msgBox1;
    }
}
