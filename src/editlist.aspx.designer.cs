namespace Fenlenix
{
    public partial class editlist
    {
        protected global::System.Web.UI.WebControls.LinkButton hylParent;

        protected global::System.Web.UI.HtmlControls.HtmlImage img_step1;

        protected global::System.Web.UI.WebControls.LinkButton hylChild;

        protected global::System.Web.UI.HtmlControls.HtmlImage img_step2;

        protected global::System.Web.UI.WebControls.Panel Panel1;

        protected global::System.Web.UI.WebControls.Button cmdSave;

        protected global::System.Web.UI.WebControls.Button cmdCancel;

        protected global::MessageBox.msgBox msgBox1;
    }
}
