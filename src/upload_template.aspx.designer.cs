namespace Fenlenix
{
    public partial class uploadtemplate
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.HyperLink hylEMP;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_step1;
        protected global::System.Web.UI.WebControls.HyperLink hylUploadTemplate;
        protected global::System.Web.UI.HtmlControls.HtmlImage img_step2;
        protected global::System.Web.UI.WebControls.Label lblSerial;
        protected global::System.Web.UI.WebControls.DropDownList cboSerial;
        protected global::System.Web.UI.WebControls.Label lblUserId;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.WebControls.DropDownList cboUser;
        protected global::System.Web.UI.WebControls.Label lblFingerID;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.DropDownList cboFingerID;
        protected global::System.Web.UI.WebControls.Label lblValid;
        protected global::System.Web.UI.UpdatePanel UpdatePanel3;
        protected global::System.Web.UI.WebControls.DropDownList cboValid;
        protected global::System.Web.UI.WebControls.Label lblTemplate;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.TextBox txtTemplate;
        protected global::System.Web.UI.WebControls.Button cmdUpload;
        protected global::System.Web.UI.WebControls.HyperLink hylAddNew;
        protected global::MessageBox.msgBox msgBox1;
    }
}
