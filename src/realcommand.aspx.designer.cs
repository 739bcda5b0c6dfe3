namespace Fenlenix
{
    public partial class realcommand
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleleft;

        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.HtmlControls.HtmlImage img_titleright;

        protected global::System.Web.UI.UpdatePanel UpdatePanel2;

        protected global::System.Web.UI.WebControls.Label lblSerialNo;

        protected global::System.Web.UI.WebControls.DropDownList cboSerialNo;

        protected global::System.Web.UI.Timer IntervalTimer;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.Panel Panel1;
    }
}
